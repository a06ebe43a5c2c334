/*
 * Checks a license file and offers licensing actions on a component's context menu.
 * ValidateLicenseFile reads the whole file and hands it to ValidateLicense. That expects a Base64
 * payload and a signature joined by '|', where the decoded payload is a user identifier and an
 * expiry date, also joined by '|'; it checks the format, then the user, the expiry and finally an
 * HMAC-SHA256 of the payload bytes. AddGetLicenseOption wires menu items to the static handlers,
 * which open a mail draft listing the machine's MAC addresses, the plugin folder or its samples
 * folder. zalnotecCategoryIcon registers the category icon when the plugin loads.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Grasshopper;
using System.Diagnostics;
using Grasshopper.Kernel;

namespace WelsaTra
{
  public class LicenseValidator
        {
                /// <summary>
                /// Used as the HMAC key; licenses must be signed with the same UTF-8 bytes or every
                /// signature check fails.
                /// </summary>
                private static string publicKey = "YOUR-LICENSE-SIGNING-KEY";

                public static bool ValidateLicenseFile(string filePath, List<string> userIdentifier, out string message)
                {
                        if (!File.Exists(filePath))
                        {
                                message = "License file not found";
                                return false;
                        }

                        // The whole file is the license text, so a trailing newline would end up
                        // in the signature part and make the final comparison fail.
                        string licenseKey = File.ReadAllText(filePath);
                        return ValidateLicense(licenseKey, userIdentifier, out message);
                }


                private static bool ValidateLicense(string licenseKey, List<string> userIdentifier, out string message)
                {
                        // Exactly one '|' is allowed at this level; Base64 text never contains
                        // '|', so the separator is unambiguous.
                        var parts = licenseKey.Split('|');
                        if (parts.Length != 2)
                        {
                                message = "License formatted incorrectly";
                                return false;
                        }

                        var dataBase64 = parts[0];
                        var expectedHash = parts[1];
                        // Malformed Base64 here, or an unparsable date below, throws instead of
                        // returning false, so callers get an exception rather than a message.
                        var data = Encoding.UTF8.GetString(Convert.FromBase64String(dataBase64));
                        var dataParts = data.Split('|');
                        if (dataParts.Length != 2)
                        {
                                message = "License Date formatted incorrectly";
                                return false;
                        }

                       
                        var userPart = dataParts[0];
                        var expirationDate = DateTime.Parse(dataParts[1]);
                        // Dashes are stripped so an identifier written as 00-1A-2B-3C-4D-5E
                        // matches the separator-free form GetUserMACAddress produces; the match is
                        // exact and case-sensitive.
                        userPart = userPart.Replace("-", "");
                        if (!userIdentifier.Contains(userPart))
                        {
                                message = "Unlicensed User";
                                return false;
                        }

                        // A date without a time parses to midnight, so a license stops at the
                        // start of its expiry day, compared against UTC time.
                        if (expirationDate < DateTime.UtcNow)
                        {
                                message = "License out of Date";
                                return false;
                        }

                        // The signature covers the decoded payload bytes rather than the Base64
                        // text, and the result is compared as Base64 text.
                        using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(publicKey)))
                        {
                                var dataBytes = Convert.FromBase64String(dataBase64);
                                var hashBytes = hmac.ComputeHash(dataBytes);
                                var calculatedHash = Convert.ToBase64String(hashBytes);
                                // This message is returned with both outcomes, so only the return
                                // value tells success from failure.
                                message = "Expected Hash not found.";
                                return expectedHash == calculatedHash;
                        } 
                }




                public static void AddGetLicenseOption(ToolStripDropDown menu)
                {
                        // Four items are appended in this order after the component's own entries;
                        // every handler ignores its sender and event arguments.
                        GH_DocumentObject.Menu_AppendItem(menu, "Sample Files", SampleFiles);
                        GH_DocumentObject.Menu_AppendItem(menu, "Get License Default", GetLicenseDefault);
                        GH_DocumentObject.Menu_AppendItem(menu, "Get License Gmail", GetLicenseGmail);
                        GH_DocumentObject.Menu_AppendItem(menu, "Open License Location", OpenLicenseLocation);
                }

                public static void GetLicenseDefault (object sender, EventArgs e)
                {
                        var mailto = "licensing@studio.example";
                        string subject = "Get WelsaTra License";
                        var mac = WelsaTraInfo.GetUserMACAddress();
                        // GetUserMACAddress returns a fresh list, so inserting the header at index
                        // 0 changes no shared state; the body becomes the header followed by one
                        // address per line.
                        mac.Insert(0, "MAC Addresses: ");
                        string body = string.Join(Environment.NewLine, mac);
                        // Subject and body are escaped because they contain spaces and line
                        // breaks; UseShellExecute hands the mailto link to the system's default
                        // mail handler.
                        string mailtoUrl = $"mailto:{mailto}?subject={Uri.EscapeDataString(subject)}&body={Uri.EscapeDataString(body)}";

                        Process.Start(new ProcessStartInfo
                        {
                                FileName = mailtoUrl,
                                UseShellExecute = true
                        });

                }
                public static void GetLicenseGmail(object sender, EventArgs e)
                {
                        var mailto = "licensing@studio.example";
                        string subject = "Get WelsaTra License";
                        var mac = WelsaTraInfo.GetUserMACAddress();
                        mac.Insert(0,"MAC Addresses: ");
                        string body = string.Join(Environment.NewLine, mac);
                        string gmailUrl = $"https://mail.google.com/mail/?view=cm&fs=1&to={mailto}&su={Uri.EscapeDataString(subject)}&body={Uri.EscapeDataString(body)}";

                        Process.Start(new ProcessStartInfo
                        {
                                FileName = gmailUrl,
                                UseShellExecute = true
                        });
                }


                public static void OpenLicenseLocation(object sender, EventArgs e)
                {
                        // The plugin is found through its assembly ID, and its folder is where
                        // IsWelsaTraLicenseValid expects the .lic file.
                        var Getassembly = Grasshopper.Instances.ComponentServer.FindAssembly(WelsaTraInfo.ID);

                        var filePath = Getassembly.Location;
                        // Returns quietly when the location is empty or the folder is missing, so
                        // the menu click does nothing instead of starting an invalid process.
                        if (String.IsNullOrEmpty(filePath))
                        {
                                return;
                        }
                        var folder = Path.GetDirectoryName(filePath);
                        
                        if (!Directory.Exists(folder))
                        {
                                return;
                        }
                        Process.Start(new ProcessStartInfo
                        {
                                FileName = folder,
                                UseShellExecute = true,
                                Verb = "open"
                        });
                }
                /// <summary>
                /// Expects the plugin file to be named exactly WelsaTra.gha. Under any other name
                /// the path stays whole, the folder check fails and nothing opens.
                /// </summary>
                public static void SampleFiles(object sender, EventArgs e)
                {
                        var Getassembly = Grasshopper.Instances.ComponentServer.FindAssembly(WelsaTraInfo.ID);
                        string root = Getassembly.Location;
                        root = root.Replace("WelsaTra.gha", "");
                        // Example: C:\Plugins\WelsaTra.gha becomes C:\Plugins\ and then
                        // C:\Plugins\samples.
                        string sampleFolder = System.IO.Path.Combine(root, "samples");
                        if (Directory.Exists(sampleFolder))
                        {
                                Process.Start(new ProcessStartInfo
                                {
                                        FileName = sampleFolder,
                                        UseShellExecute = true,
                                        Verb = "open"
                                });

                        }
                }
                }

/// <summary>
/// Runs before components load. If nothing named after the category exists yet, it attaches the
/// category icon and a one-character symbol; loading continues in both cases.
/// </summary>
public class zalnotecCategoryIcon : GH_AssemblyPriority
{
  public override GH_LoadingInstruction PriorityLoad()
  {
    if (Instances.ComponentServer.FindObjectByName(WelsaTraInfo.YGH, false, true) == null)
    {
      Instances.ComponentServer.AddCategoryIcon(WelsaTraInfo.YGH, (System.Drawing.Image) Resource.WelsaTra);
      Instances.ComponentServer.AddCategorySymbolName(WelsaTraInfo.YGH, '¥');
    }
    return GH_LoadingInstruction.Proceed;
  }
}
}
