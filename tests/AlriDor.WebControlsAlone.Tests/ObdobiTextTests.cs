/*
 * Exercises ObdobiText with a control limited to January to June 2007 and with March as its
 * default. Posted months outside the limits are clamped to the nearest limit, and LoadPostData
 * returns true only when the posted month differs from the current one. The default is clamped in
 * the same way.
 */
using System;
using System.Collections.Specialized;
using Xunit;

namespace AlriDor.WebControlsAlone.Tests
{
    public class ObdobiTextTests
    {
        private static ObdobiText Obdobi()
        {
            ObdobiText obd = new ObdobiText { ID = "Obd" };
            obd.SetMinObdobi(new DateTime(2007, 1, 1));
            obd.SetMaxObdobi(new DateTime(2007, 6, 1));
            obd.SetDefaultObdobi(new DateTime(2007, 3, 1));
            return obd;
        }

        private static bool Posli(ObdobiText obd, string hodnota)
        {
            // The posted field is named "__", then the control ID, then "_Obdobi", and it carries
            // the month as yyyyMM. For example, 200702 means February 2007.
            return obd.LoadPostData("Obd", new NameValueCollection { { "__Obd_Obdobi", hodnota } });
        }

        [Fact]
        public void LoadPostDataClampsToTheLimits()
        {
            ObdobiText obd = Obdobi();
            Assert.True(Posli(obd, "200801"));
            Assert.Equal("06-2007", obd.SelectedText);
            Assert.True(Posli(obd, "200612"));
            Assert.Equal("01-2007", obd.SelectedText);
        }

        [Fact]
        public void LoadPostDataReportsOnlyAChange()
        {
            ObdobiText obd = Obdobi();
            // March is already the current month, so posting it reports no change.
            Assert.False(Posli(obd, "200703"));
            Assert.True(Posli(obd, "200702"));
            Assert.Equal(new DateTime(2007, 2, 1), obd.SelectedValue);
            Assert.Equal("2 2007", obd.TextCiselny);
            // A post without the field returns false and leaves February in place, shown as
            // 02-2007.
            Assert.False(obd.LoadPostData("Obd", new NameValueCollection()));
            Assert.Equal("02-2007", obd.SelectedText);
        }

        [Fact]
        public void SetDefaultObdobiKeepsWithinTheLimits()
        {
            ObdobiText obd = Obdobi();
            obd.SetDefaultObdobi(new DateTime(2008, 5, 1));
            Assert.Equal("06-2007", obd.SelectedText);
            obd.SetDefaultObdobi(new DateTime(2006, 5, 1));
            Assert.Equal("01-2007", obd.SelectedText);
        }
    }
}
