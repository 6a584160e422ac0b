/*
 * Supplies fixed branding values for the configuration wizard through
 * CommonUtils.IApplicationStyle, such as names, a bold font and colour for the application name,
 * and a directory name. Only the font is created per instance. The other read-only values are
 * constants, while Settings and the statistics flag are left for callers to set.
 */
using System.Collections.Generic;
using System.Drawing;

namespace NetSpkConfigurationWizardApplicationStyle
{
    public class NetSpkConfigurationWizardApplicationStyle : CommonUtils.IApplicationStyle
    {
        public NetSpkConfigurationWizardApplicationStyle()
        {
            // The last argument is the GDI character set that the Font constructor takes.
            ApplicationNameFont = new Font("Tahoma", 9.0F, FontStyle.Bold, GraphicsUnit.Point, (byte)238);
        }

        public string CompanyName
        {
            get
            {
                return "EXAMPLE TELECOM";
            }
        }

        public string ProductName
        {
            get
            {
                return "Example IP Audio";
            }
        }

        public string ApplicationName
        {
            get
            {
                return "Wizard";
            }
        }

        public Font ApplicationNameFont { get; private set; }

        public Color ApplicationNameColor
        {
            get
            {
                return Color.DimGray;
            }
        }

        public string ApplicationDirectory
        {
            get
            {
                return "Wizard";
            }
        }

        /// <summary>
        /// Returns null here and for LoginImage, so this style supplies no images.
        /// </summary>
        public Bitmap SplashScreenImage
        {
            get
            {
                return null;
            }
        }

        public Bitmap LoginImage
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Not initialised, so it stays null until a caller assigns a dictionary.
        /// </summary>
        public Dictionary<string, object> Settings { get; set; }

        public bool GatherStatisticInformationAvailable { get; set; }
    }
}
