/*
 * Starts the example site once for all HostTests through xUnit's class fixture, waits until its
 * page compiles and keeps the HTML. The tests check that HTML and the resources it links to. Image
 * tests pull each ZenvaLin_Round.axd URL out of the page's CSS and check its content type, size
 * and chosen pixels. Others fetch the WebResource.axd files, post the form back and ask for an
 * unknown image type. Dispose stops the server after the class's last test.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace ZenvaLin.Round.Tests
{
    // Serves the example site with example/serve.sh on free loopback ports for the tests of one class.
    public class ExampleSite : IDisposable
    {
        public readonly string Url;
        public readonly string Page;
        private Process server;

        public ExampleSite()
        {
            // Walks up from the test binaries until a folder holds example/serve.sh. If none does,
            // GetDirectoryName returns null at the root and Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "example/serve.sh"))) dir = Path.GetDirectoryName(dir);

            ProcessStartInfo start = new ProcessStartInfo("bash", Path.Combine(dir, "example/serve.sh"));
            start.UseShellExecute = false;
            // The two ports reach serve.sh through environment variables, and Url is built from
            // the same value so requests go to that server.
            start.EnvironmentVariables["ROUND_PORT"] = FreePort().ToString();
            start.EnvironmentVariables["ROUND_FCGI_PORT"] = FreePort().ToString();
            this.Url = "http://127.0.0.1:" + start.EnvironmentVariables["ROUND_PORT"] + "/";
            this.server = Process.Start(start);

            // the first request compiles the page
            for (DateTime end = DateTime.Now.AddMinutes(3); this.Page == null; Thread.Sleep(1000))
            {
                // Until the page answers, each WebException is swallowed and the loop sleeps a
                // second. It is rethrown once three minutes have passed or the server process has
                // ended.
                try { this.Page = new WebClient().DownloadString(this.Url + "Default.aspx"); }
                catch (WebException) { if (DateTime.Now > end || this.server.HasExited) throw; }
            }
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Binding port 0 makes the system pick an unused port, which is read and then released
            // for the server to take.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Sending SIGTERM through the kill command lets the server shut down; the test then
            // waits at most 30 seconds for the process to end.
            Process.Start("kill", "-TERM " + this.server.Id).WaitForExit();
            this.server.WaitForExit(30000);
        }
    }

    public class HostTests : IClassFixture<ExampleSite>
    {
        private readonly ExampleSite site;

        public HostTests(ExampleSite site)
        {
            this.site = site;
        }

        private string ImageUrl(string t)
        {
            Match m = Regex.Match(this.site.Page, @"url\((http://[^)]*ZenvaLin_Round\.axd\?t=" + t + @"&amp;pt=[^)]*)\)");
            Assert.True(m.Success, t + " image missing");
            return m.Groups[1].Value.Replace("&amp;", "&");
        }

        // fetches an image URL and checks that it answers a PNG of the given size
        private Bitmap Image(string t, int width, int height)
        {
            WebClient client = new WebClient();
            byte[] png = client.DownloadData(this.ImageUrl(t));
            Assert.Equal("image/png", client.ResponseHeaders["Content-Type"]);
            Bitmap image = new Bitmap(new MemoryStream(png));
            Assert.Equal(new Size(width, height), image.Size);
            return image;
        }

        private static void AssertColor(Color expected, Color actual)
        {
            // ToArgb is compared because Color equality also weighs names, so Color.Red would not
            // equal a pixel read back as FromArgb(255, 0, 0).
            Assert.Equal(expected.ToArgb(), actual.ToArgb());
        }

        [Fact]
        public void PageRendersTheThreeControls()
        {
            Assert.Matches("<table[^>]*>\\s*<tr>\\s*<td[^>]*t=LEFT", this.site.Page);
            Assert.Matches("<input type=\"text\" name=\"Name\"", this.site.Page);
            Assert.Matches("<span id=\"Fruit_sp\" class=\"ZenvaLin_Round_DDL_span\"[^>]*>Apple</span><select name=\"Fruit\"", this.site.Page);
            // the button shows its image at its size, and the image carries the text
            Assert.Matches("<input type=\"submit\" name=\"Send\"[^>]*t=BUTTON[^>]*border-style:None;color:Transparent;height:30px;width:120px;", this.site.Page);
        }

        [Fact]
        public void TextBoxPiecesAreDrawnInThePageColours()
        {
            Bitmap left = this.Image("LEFT", 12, 24);
            Bitmap right = this.Image("RIGHT", 12, 24);
            AssertColor(Color.LightYellow, left.GetPixel(10, 12));
            AssertColor(Color.LightYellow, this.Image("MIDDLE", 12, 24).GetPixel(6, 12));
            AssertColor(Color.LightYellow, right.GetPixel(2, 12));
            // the rounded ends leave the outer corners clear
            Assert.Equal(0, left.GetPixel(1, 1).A);
            Assert.Equal(0, right.GetPixel(10, 1).A);
        }

        [Fact]
        public void DropDownListAndButtonImagesHoldNormalAndHoverFaces()
        {
            Bitmap ddl = this.Image("DDL", 160, 42);
            // Each image stacks its normal face above its hover face. The DDL image is 42 high, so
            // rows 10 and 31 fall in its two halves. The button image is 60 high, twice the 30px
            // control height, so its halves hold rows 5 and 35.
            AssertColor(Color.LightBlue, ddl.GetPixel(80, 10));
            AssertColor(Color.LightGreen, ddl.GetPixel(80, 31));

            Bitmap button = this.Image("BUTTON", 120, 60);
            AssertColor(Color.Orange, button.GetPixel(60, 5));
            AssertColor(Color.Gold, button.GetPixel(60, 35));
        }

        [Fact]
        public void ScriptAndStyleSheetAreServed()
        {
            // Script and style may be linked relatively or absolutely, so only the path from
            // WebResource.axd on is kept and joined to Url. All bodies are concatenated, so either
            // text may come from either file.
            MatchCollection resources = Regex.Matches(this.site.Page, "(?:src|href)=[\"'](?:http://[^/]+)?/(WebResource\\.axd[^\"']*)");
            string all = string.Empty;
            foreach (Match m in resources)
                all += new WebClient().DownloadString(this.site.Url + m.Groups[1].Value.Replace("&amp;", "&"));
            Assert.Contains("function Round_DDL_select(select, id)", all);
            Assert.Contains(".ZenvaLin_Round_DDL_span", all);
        }

        [Fact]
        public void ButtonPostsBackTheTextAndTheChosenItem()
        {
            NameValueCollection form = new NameValueCollection();
            // Hidden fields such as the view state are sent back so ASP.NET accepts the postback.
            // Send=Send marks which submit button fired.
            foreach (Match m in Regex.Matches(this.site.Page, "<input type=\"hidden\" name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = m.Groups[2].Value;
            form["Name"] = "Ada";
            form["Fruit"] = "Cherry";
            form["Send"] = "Send";

            byte[] answer = new WebClient().UploadValues(this.site.Url + "Default.aspx", form);
            Assert.Contains("<span id=\"Result\">Ada likes Cherry</span>", System.Text.Encoding.UTF8.GetString(answer));
        }

        [Fact]
        public void UnknownImageTypeAnswers404()
        {
            WebException e = Assert.Throws<WebException>(() => new WebClient().DownloadData(this.site.Url + "ZenvaLin_Round.axd?t=ARROW"));
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)e.Response).StatusCode);
        }
    }
}
