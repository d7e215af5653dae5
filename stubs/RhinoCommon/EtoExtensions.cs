// Stand-in for the CAD host's Eto conversions. The host runs Eto with its platform started; here
// the Gtk platform is started on first use, as the host would have at its start.
using System.IO;

namespace Rhino.UI
{
    public static class EtoExtensions
    {
        /// <summary>Starts the Eto application on the Gtk platform once.</summary>
        public static void StartEto()
        {
            if (Eto.Forms.Application.Instance == null)
                new Eto.Forms.Application(Eto.Platforms.Gtk);
        }

        public static Eto.Drawing.Bitmap ToEto(this System.Drawing.Bitmap bitmap)
        {
            StartEto();
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                return new Eto.Drawing.Bitmap(stream);
            }
        }

        public static Eto.Drawing.Icon ToEto(this System.Drawing.Icon icon)
        {
            StartEto();
            using (var stream = new MemoryStream())
            {
                icon.Save(stream);
                stream.Position = 0;
                return new Eto.Drawing.Icon(stream);
            }
        }
    }
}
