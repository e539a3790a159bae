// Replaces the part of NetSparkle that this program calls: a daily check of an appcast for a newer version.
namespace AppLimit.NetSparkle
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Linq;

    public class Sparkle
    {
        private static readonly XNamespace sparkleNamespace = "http://www.andymatuschak.org/xml-namespaces/sparkle";

        private readonly string appcastUrl;

        public Sparkle(string appcastUrl)
        {
            this.appcastUrl = appcastUrl;
        }

        public void StartLoop(bool doInitialCheck)
        {
            var thread = new Thread(() =>
            {
                if (doInitialCheck)
                    this.Check();

                while (true)
                {
                    Thread.Sleep(TimeSpan.FromDays(1));
                    this.Check();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void Check()
        {
            try
            {
                string appcast;
                using (var client = new WebClient())
                {
                    appcast = client.DownloadString(this.appcastUrl);
                }

                var newest = XDocument.Parse(appcast).Descendants("item").Elements("enclosure")
                    .Select(e => new { Url = (string)e.Attribute("url"), Version = new Version((string)e.Attribute(sparkleNamespace + "version")) })
                    .OrderByDescending(e => e.Version)
                    .FirstOrDefault();

                if (newest != null && newest.Version > Assembly.GetEntryAssembly().GetName().Version)
                {
                    if (MessageBox.Show("Version " + newest.Version + " is available. Download it now?", "Update", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        Process.Start(newest.Url);
                }
            }
            catch
            {
            }
        }
    }
}
