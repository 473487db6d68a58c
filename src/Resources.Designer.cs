namespace MovieInfoDownloader.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;
    
    
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("MovieInfoDownloader.Properties.Resources", typeof(MovieInfoDownloader.Properties.Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string awards
        {
            get
            {
                return ResourceManager.GetString("awards", resourceCulture);
            }
        }

        internal static Bitmap btn_16_arrow_left
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_16_arrow_left", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap btn_16_arrow_right
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_16_arrow_right", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap btn_16_drag
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_16_drag", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap btn_16_heart
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_16_heart", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap btn_16_pencil
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_16_pencil", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap btn_16_plus
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_16_plus", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap btn_16_pointer_down
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_16_pointer_down", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap btn_16_pointer_up
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_16_pointer_up", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap btn_16_square_empty
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_16_square_empty", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap btn_16_square_filled
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_16_square_filled", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap btn_16_square_half_empty
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_16_square_half_empty", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static Bitmap btn_16_trash
        {
            get
            {
                object obj = ResourceManager.GetObject("btn_16_trash", resourceCulture);
                return (Bitmap)obj;
            }
        }

        internal static string colors
        {
            get
            {
                return ResourceManager.GetString("colors", resourceCulture);
            }
        }

        internal static string companies
        {
            get
            {
                return ResourceManager.GetString("companies", resourceCulture);
            }
        }

        internal static string countries
        {
            get
            {
                return ResourceManager.GetString("countries", resourceCulture);
            }
        }

        internal static string genres_movie
        {
            get
            {
                return ResourceManager.GetString("genres_movie", resourceCulture);
            }
        }

        internal static string genres_videogame
        {
            get
            {
                return ResourceManager.GetString("genres_videogame", resourceCulture);
            }
        }

        internal static Icon icon
        {
            get
            {
                object obj = ResourceManager.GetObject("icon", resourceCulture);
                return (Icon)obj;
            }
        }

        internal static string languages
        {
            get
            {
                return ResourceManager.GetString("languages", resourceCulture);
            }
        }

        internal static Bitmap logo
        {
            get
            {
                object obj = ResourceManager.GetObject("logo", resourceCulture);
                return (Bitmap)obj;
            }
        }
    }
}
