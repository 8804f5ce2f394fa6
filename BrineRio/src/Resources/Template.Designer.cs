namespace Resources
{
    /// <summary>
    /// 模板资源
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Template
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Template()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new System.Resources.ResourceManager("Resources.Template", typeof(Template).Assembly);
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string TplCategoryID
        {
            get { return ResourceManager.GetString("TplCategoryID", resourceCulture); }
        }

        public static string TplOutFormat
        {
            get { return ResourceManager.GetString("TplOutFormat", resourceCulture); }
        }

        public static string TplOutStyle
        {
            get { return ResourceManager.GetString("TplOutStyle", resourceCulture); }
        }
    }
}
