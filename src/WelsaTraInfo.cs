/*
 * Identifies the plugin to Grasshopper and holds the licensing limits. Other code finds the loaded
 * plugin through ID to locate its folder. IsMaxSQFTReached and IsMaxCostReached allow free use
 * below fixed thresholds; above them they require a valid license file beside the plugin, checked
 * against this machine's active MAC addresses.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;

namespace WelsaTra
{
        public class WelsaTraInfo : GH_AssemblyInfo
        {
                /// <summary>
                /// Id returns this value, and FindAssembly calls elsewhere rely on it to find the
                /// loaded .gha.
                /// </summary>
                public static Guid ID = new Guid("E3F9854C-0A8F-4DC6-95CA-F9A009A91AB4");

                public const string YGH = "WelsaTra";
                public const string RE = "Real Estate";
                public const string _MaxSQFTReached = "Maximum square footage exceeded, please right-click component and select 'Get License' to request a license upgrade."; //1,000,000 Sqft
                public const string _MaxCostReached = "Maximum price exceeded, please right-click component and select 'Get License' to request a license upgrade."; //$10,000,000

                public override string Name => YGH;
                public override Bitmap Icon => Resource.WelsaTra;
                public override string Description => "This library contains Grasshopper components for Real Estate, Test Fit, and Site Analysis.";
                public override Guid Id => ID;
                public override string AuthorName => "peltazo";
                public override string AuthorContact => "@peltazo";




                public static bool LicenseExpired()
                {
                        if (!CheckEULA())
                        {
                                return true;
                        }
                        else
                        {
                                // Compares local time against a cutoff parsed with the invariant
                                // culture, so regional settings do not change the parse; from the
                                // cutoff on this returns true.
                                DateTime exp = DateTime.ParseExact("2024-09-30", "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                                if (DateTime.Now < exp)
                                {
                                        return false;
                                }
                                else return true;
                        }

                }
                public static bool CheckEULA()
                {
                        var Getassembly = Grasshopper.Instances.ComponentServer.FindAssembly(ID);
                        var path = Getassembly.Location;
                        var file = Getassembly.Location.Replace(".gha", ".lic");

                        return true;
                }
                public static bool IsMaxSQFTReached(double sqft, out string message)
                {
                        // Values below the limit never touch the license file; at or above it, the
                        // result is true unless the license validates. Example: 999,999 returns
                        // false at once, while 1,000,000 triggers the file check and passes its
                        // message out.
                        if (sqft < 1000000)
                        {
                                message = "";
                                return false;
                        }

                        return !IsWelsaTraLicenseValid(out message);
                }
                private static bool IsWelsaTraLicenseValid(out string message)
                {
                        var userMAC = GetUserMACAddress();
                        var Getassembly = Grasshopper.Instances.ComponentServer.FindAssembly(ID);
                        // The license is expected next to the plugin with the same name and a .lic
                        // extension, for example WelsaTra.lic beside WelsaTra.gha.
                        var filePath = Getassembly.Location.Replace(".gha", ".lic");

                        return LicenseValidator.ValidateLicenseFile(filePath, userMAC, out message);

                }

                public static List<string> GetUserMACAddress()
                {
                        // Only interfaces that are up are included, each as hex digits without
                        // separators, and each call returns a new list that callers may modify.
                        var macAddresses = NetworkInterface.GetAllNetworkInterfaces()
                               .Where(nic => nic.OperationalStatus == OperationalStatus.Up)
                               .Select(nic => nic.GetPhysicalAddress().ToString().Replace("-", ""))
                               .ToList();
                        return macAddresses;
                }


                public static bool IsMaxCostReached(double cost, out string message)
                {
                        // Same rule as the area check, with its own threshold.
                        if (cost < 10000000)
                        {
                                message = "";
                                return false;
                        }
                        return !IsWelsaTraLicenseValid(out message);
                }
        }
}
