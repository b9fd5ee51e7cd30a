using System.Web.UI;

// Skripty a obrázky controlů, vložené do assembly a vydávané přes WebResource.axd.
[assembly: WebResource("AlriDor.WebControlsAlone.Obdobi.ObdobiText.js", "text/javascript")]
[assembly: WebResource("AlriDor.WebControlsAlone.Obdobi.zakaz.png", "image/png")]
[assembly: WebResource("AlriDor.WebControlsAlone.Obdobi.mesiczpet.png", "image/png")]
[assembly: WebResource("AlriDor.WebControlsAlone.Obdobi.mesicvpred.png", "image/png")]
[assembly: WebResource("AlriDor.WebControlsAlone.VyberRoku.VyberRoku.js", "text/javascript")]
[assembly: WebResource("AlriDor.WebControlsAlone.VyberRoku.zakaz.png", "image/png")]
[assembly: WebResource("AlriDor.WebControlsAlone.VyberRoku.mesiczpet.png", "image/png")]
[assembly: WebResource("AlriDor.WebControlsAlone.VyberRoku.mesicvpred.png", "image/png")]
[assembly: WebResource("AlriDor.WebControlsAlone.TDropDownList.TDropDownList.js", "text/javascript")]
[assembly: WebResource("AlriDor.WebControlsAlone.TDropDownList.sipkadolu.png", "image/png")]
[assembly: WebResource("AlriDor.WebControlsAlone.TDropDownList.sipkanahoru.png", "image/png")]
