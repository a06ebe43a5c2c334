/*
 * Exposes images stored in the assembly's embedded resources as static bitmap properties. The
 * Resource class creates one ResourceManager the first time it is needed and keeps it for all
 * later reads. Each bitmap property looks up one entry by a fixed key string, passing the shared
 * Culture value, and casts the result to Bitmap. Setting Culture before reading a property changes
 * which localized resource set is searched; leaving it null makes the lookup use the current
 * thread's UI culture. The Estimate component reads ConstructionEstimate as its icon.
 */
namespace WelsaTra
{
    /// <summary>
    /// The debugger treats these members as non-user code, so stepping passes over them by default.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        /// <summary>
        /// Cached manager shared by every property below; it stays null until ResourceManager is
        /// first read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null until Culture is set; it is passed to every GetObject call, so one assignment
        /// affects all later lookups.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Every member is static, so nothing needs an instance of this class.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The check and the assignment are not locked, so concurrent first reads can each
                // build a manager; the last assignment is kept, and each one built reads the same
                // resources.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name "WelsaTra.Resource" must match the embedded resource name in
                    // this assembly, or every lookup below fails.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WelsaTra.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                // Later reads return the cached instance without rebuilding it.
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Only lookups made after this assignment use the new culture; bitmaps already
            // returned keep their old value.
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Assembly {
            get {
                // GetObject returns null when no entry has this key, and casting null yields a
                // null bitmap; an entry of another type would make the cast throw
                // InvalidCastException.
                object obj = ResourceManager.GetObject("Assembly", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Constants {
            get {
                object obj = ResourceManager.GetObject("Constants", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ConstructionCost {
            get {
                object obj = ResourceManager.GetObject("ConstructionCost", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Read by Estimate.Icon, so the key "ConstructionEstimate" must stay in step with the
        /// embedded resource or the component gets no icon.
        /// </summary>
        internal static System.Drawing.Bitmap ConstructionEstimate {
            get {
                object obj = ResourceManager.GetObject("ConstructionEstimate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Like each property here, this reads the entry again on every access rather than keeping
        /// the bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Golf {
            get {
                object obj = ResourceManager.GetObject("Golf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LTC {
            get {
                object obj = ResourceManager.GetObject("LTC", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Miscellaneous {
            get {
                object obj = ResourceManager.GetObject("Miscellaneous", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap OperatingCost {
            get {
                object obj = ResourceManager.GetObject("OperatingCost", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The key string is matched exactly against the embedded entry name, so the property and
        /// the entry must change together.
        /// </summary>
        internal static System.Drawing.Bitmap OSB {
            get {
                object obj = ResourceManager.GetObject("OSB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Pickle {
            get {
                object obj = ResourceManager.GetObject("Pickle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ProForma {
            get {
                object obj = ResourceManager.GetObject("ProForma", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stair {
            get {
                object obj = ResourceManager.GetObject("Stair", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap UnitMix {
            get {
                object obj = ResourceManager.GetObject("UnitMix", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap UnitPlan {
            get {
                object obj = ResourceManager.GetObject("UnitPlan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The property name and its key string are identical for every property in this class.
        /// </summary>
        internal static System.Drawing.Bitmap ChatGPT {
            get {
                object obj = ResourceManager.GetObject("ChatGPT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap WelsaTra {
            get {
                object obj = ResourceManager.GetObject("WelsaTra", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// ProForma1 through ProForma4 are separate entries from ProForma; each key includes its
        /// digit.
        /// </summary>
        internal static System.Drawing.Bitmap ProForma1 {
            get {
                object obj = ResourceManager.GetObject("ProForma1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ProForma2 {
            get {
                object obj = ResourceManager.GetObject("ProForma2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ProForma3 {
            get {
                object obj = ResourceManager.GetObject("ProForma3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ProForma4 {
            get {
                object obj = ResourceManager.GetObject("ProForma4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// A property named Program is a member of Resource, so it is read as Resource.Program and
        /// does not clash with a type of that name.
        /// </summary>
        internal static System.Drawing.Bitmap Program {
            get {
                object obj = ResourceManager.GetObject("Program", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// A new image needs a property of this same form whose key matches the new entry's name.
        /// </summary>
        internal static System.Drawing.Bitmap Revenue {
            get {
                object obj = ResourceManager.GetObject("Revenue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }

}
