namespace AlleLix.ControlCollection.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AlleLix.ControlCollection.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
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

        internal static global::System.Drawing.Bitmap checkmark_26x26
        {
            get
            {
                object obj = ResourceManager.GetObject("checkmark_26x26", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap close_window_26x26
        {
            get
            {
                object obj = ResourceManager.GetObject("close_window_26x26", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap close_window_filled_filled_26x26
        {
            get
            {
                object obj = ResourceManager.GetObject("close_window_filled_filled_26x26", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap form_100x100
        {
            get
            {
                object obj = ResourceManager.GetObject("form_100x100", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Icon form_100x1001
        {
            get
            {
                object obj = ResourceManager.GetObject("form_100x1001", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap maximize_window_26x26
        {
            get
            {
                object obj = ResourceManager.GetObject("maximize_window_26x26", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap maximize_window_filled_filled_26x26
        {
            get
            {
                object obj = ResourceManager.GetObject("maximize_window_filled_filled_26x26", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap minimize_window_26x26
        {
            get
            {
                object obj = ResourceManager.GetObject("minimize_window_26x26", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap minimize_window_filled_filled_26x26
        {
            get
            {
                object obj = ResourceManager.GetObject("minimize_window_filled_filled_26x26", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap minus_26x26
        {
            get
            {
                object obj = ResourceManager.GetObject("minus_26x26", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap plus_26x26
        {
            get
            {
                object obj = ResourceManager.GetObject("plus_26x26", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap restore_window_26x26
        {
            get
            {
                object obj = ResourceManager.GetObject("restore_window_26x26", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap restore_window_filled_filled_26x26
        {
            get
            {
                object obj = ResourceManager.GetObject("restore_window_filled_filled_26x26", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
