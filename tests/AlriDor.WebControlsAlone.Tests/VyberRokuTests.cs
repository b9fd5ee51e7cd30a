/*
 * Checks that VyberRoku reads the year from the posted field "__Rok_Rok" and that LoadPostData
 * returns true only when that year differs from the current Rok.
 */
using System.Collections.Specialized;
using Xunit;

namespace AlriDor.WebControlsAlone.Tests
{
    public class VyberRokuTests
    {
        [Fact]
        public void LoadPostDataTakesThePostedYearAndReportsAChange()
        {
            VyberRoku rok = new VyberRoku { ID = "Rok", Rok = 2007 };
            Assert.False(rok.LoadPostData("Rok", new NameValueCollection { { "__Rok_Rok", "2007" } }));
            Assert.True(rok.LoadPostData("Rok", new NameValueCollection { { "__Rok_Rok", "2008" } }));
            Assert.Equal(2008, rok.SelectedValue);
        }
    }
}
