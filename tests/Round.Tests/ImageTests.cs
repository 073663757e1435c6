/*
 * Checks, without a server, the serialization round trip behind the pt query value, the type check
 * that rejects foreign objects, the default image size and FileFromUrl's extension handling.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Web;
using Xunit;

namespace ZenvaLin.Round.Tests
{
    // The rules in Common and RoundButtons that the controls' image URLs rest on.
    public class ImageTests
    {
        [Fact]
        public void ParamTrasportComesBackFromItsUrlForm()
        {
            ParamTrasport pt = new ParamTrasport();
            pt.T = "Send";
            pt.W = 120;
            pt.H = 30;
            pt.FB = true;
            pt.FSz = 14;
            pt.TopColor = Color.FromArgb(100, Color.Orange);
            pt.BorderColorHover = Color.Navy;

            string url = Common.ToBase64(Common.SerializeBinary(pt));
            // UrlDecode mimics what ASP.NET does to a query value before the handler reads it.
            ParamTrasport back = Common.getParamTrasport(HttpUtility.UrlDecode(url));

            // With strict set to true, Assert.Equivalent fails on any differing public member,
            // including TopColor's alpha of 100.
            Assert.Equivalent(pt, back, true);
            Assert.Equal("Send", back.T);
        }

        [Fact]
        public void BinderRefusesTypesFromOutsideTheLibrary()
        {
            Hashtable outside = new Hashtable();
            outside["W"] = 120;

            // The same bytes that DeSerializeBinary refuses with an exception come back from
            // getParamTrasport as an all-default ParamTrasport.
            Assert.Throws<SerializationException>(() => Common.DeSerializeBinary(Common.SerializeBinary(outside)));

            ParamTrasport pt = Common.getParamTrasport(Common.ToBase64(Common.SerializeBinary(outside)));
            Assert.Equivalent(new ParamTrasport(), pt, true);
        }

        [Fact]
        public void ButtonAndDropDownListDefaultTo100By48()
        {
            RoundButtons rb = new RoundButtons();
            Assert.Equal(new Size(100, 48), Image.FromStream(new MemoryStream(rb.Button(new ParamTrasport()))).Size);
            Assert.Equal(new Size(100, 48), Image.FromStream(new MemoryStream(rb.DDL(new ParamTrasport()))).Size);
        }

        [Fact]
        public void FileFromUrlDropsOnlyAnExtensionThatIsThere()
        {
            // ".jpg" is dropped, while a path with no extension comes back as its last segment
            // unchanged.
            Assert.Equal("Round_B_D", Common.FileFromUrl("/Resources/Round_B_D.jpg"));
            Assert.Equal("ZenvaLin_Round", Common.FileFromUrl("/site/ZenvaLin_Round"));
        }
    }
}
