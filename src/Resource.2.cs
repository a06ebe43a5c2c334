using System.Reflection.Emit;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using WelsaTra;
using Resource = WelsaTra.Resource;
namespace WelsaTra
{
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal class Resource
        {

                private static global::System.Resources.ResourceManager resourceMan;

                private static global::System.Globalization.CultureInfo resourceCulture;

                [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
                internal Resource()
                {
                }

                [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
                internal static global::System.Resources.ResourceManager ResourceManager
                {
                        get
                        {
                                if ((resourceMan == null))
                                {
                                        global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WelsaTra.Resource", typeof(Resource).Assembly);
                                        resourceMan = temp;
                                }
                                return resourceMan;
                        }
                }

                [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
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
                internal static System.Drawing.Bitmap Assembly
                {
                        get
                        {
                                object obj = ResourceManager.GetObject("Assembly", resourceCulture);
                                return ((System.Drawing.Bitmap)(obj));
                        }
                }

                internal static System.Drawing.Bitmap ChatGPT
                {
                        get
                        {
                                object obj = ResourceManager.GetObject("ChatGPT", resourceCulture);
                                return ((System.Drawing.Bitmap)(obj));
                        }
                }

                internal static System.Drawing.Bitmap ConstructionEstimate
                {
                        get
                        {
                                object obj = ResourceManager.GetObject("ConstructionEstimate", resourceCulture);
                                return ((System.Drawing.Bitmap)(obj));
                        }
                }

                internal static System.Drawing.Bitmap WelsaTra
                {
                        get
                        {
                                object obj = ResourceManager.GetObject("WelsaTra", resourceCulture);
                                return ((System.Drawing.Bitmap)(obj));
                        }
                }

                internal static System.Drawing.Bitmap ProForma1
                {
                        get
                        {
                                object obj = ResourceManager.GetObject("ProForma1", resourceCulture);
                                return ((System.Drawing.Bitmap)(obj));
                        }
                }

                internal static System.Drawing.Bitmap ProForma2
                {
                        get
                        {
                                object obj = ResourceManager.GetObject("ProForma2", resourceCulture);
                                return ((System.Drawing.Bitmap)(obj));
                        }
                }

                internal static System.Drawing.Bitmap ProForma3
                {
                        get
                        {
                                object obj = ResourceManager.GetObject("ProForma3", resourceCulture);
                                return ((System.Drawing.Bitmap)(obj));
                        }
                }

                internal static System.Drawing.Bitmap ProForma4
                {
                        get
                        {
                                object obj = ResourceManager.GetObject("ProForma4", resourceCulture);
                                return ((System.Drawing.Bitmap)(obj));
                        }
                }

                internal static System.Drawing.Bitmap Program
                {
                        get
                        {
                                object obj = ResourceManager.GetObject("Program", resourceCulture);
                                return ((System.Drawing.Bitmap)(obj));
                        }
                }

                internal static System.Drawing.Bitmap Revenue
                {
                        get
                        {
                                object obj = ResourceManager.GetObject("Revenue", resourceCulture);
                                return ((System.Drawing.Bitmap)(obj));
                        }
                }
        }
}
