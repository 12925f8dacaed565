/*
 * Carries what is needed to reach the platform: service URLs, tenant, credentials and a cookie
 * container holding the CAS ticket cookies. It can be filled by hand, copied through the copy
 * constructor or Clone, or built from five launcher environment variables.
 * AllConnectionInformationAvailableInEnvironmentVariable tells whether
 * CreateFromEnvironmentVariables has everything it needs, and should be called first.
 */
using System;
using System.Linq;
using System.Net;
using GalteTix.Controllers.Internals;

namespace GalteTix.Models
{
    public class PlatformConnectionInfo : ICloneable
    {
        public const string PassportProdServerURL = "https://eu1-ds-iam.3dexperience.3ds.com/cas";
        public const string CompassProdServerURL = "https://tenant001-eu1-apps.platform.example/enovia";
        public const string ProdPlatformTenant = "TENANT001";

        public string CompassServiceUrl { get; set; }
        public string RegistryServiceUrl { get; set; }
        public string PlatformTenant { get; set; }

        public string Username { get; set; }
        public string Password { get; set; }
        public string CasTGT { get; set; }

        public bool RememberMe { get; set; } = true;

        public CookieContainer Cookies { get; set; } //More or less the CAS Ticket here = CASTgc= ...

        internal bool CasTgtAlreadyUsed { get; set; }

        public PlatformConnectionInfo()
        {

        }

        /// <summary>
        /// Copies every instance property. Cookies is copied by reference, so the copy and the
        /// source share one CookieContainer, and cookies added through either are seen by both.
        /// </summary>
        public PlatformConnectionInfo(PlatformConnectionInfo toBeCopied)
        {
            this.CompassServiceUrl = toBeCopied.CompassServiceUrl;
            this.PlatformTenant = toBeCopied.PlatformTenant;
            this.Username = toBeCopied.Username;
            this.Password = toBeCopied.Password;
            this.CasTGT = toBeCopied.CasTGT;
            this.Cookies = toBeCopied.Cookies;
            this.RememberMe = toBeCopied.RememberMe;
            this.CasTgtAlreadyUsed = toBeCopied.CasTgtAlreadyUsed;
            this.RegistryServiceUrl = toBeCopied.RegistryServiceUrl;
        }

        /// <summary>
        /// The passport URL variable must hold an absolute URI, because new Uri throws on an empty
        /// or relative string. Checking AllConnectionInformationAvailableInEnvironmentVariable
        /// first rules out the empty case.
        /// </summary>
        public static PlatformConnectionInfo CreateFromEnvironmentVariables(bool cleanEnvVar = false)
        {
            // The MyApps URL has every "/resources/AppsMngt" removed, so "X/resources/AppsMngt"
            // becomes "X". Missing variables become empty strings.
            PlatformConnectionInfo result = new PlatformConnectionInfo()
            {
                CompassServiceUrl = Environment.GetEnvironmentVariable("SWXDesktopLauncherMyAppsUrl")?.Replace("/resources/AppsMngt", "") ?? "",
                RegistryServiceUrl = Environment.GetEnvironmentVariable("SWXDesktopLauncherRegistryUrl") ?? "",
                PlatformTenant = Environment.GetEnvironmentVariable("SWXDesktopLauncherTenant") ?? "",
                Cookies = new CookieContainer()
            };

            // The launcher value may carry a CASTGC= prefix, which is stripped so that only the
            // ticket value goes into the cookies.
            string casTGT = Environment.GetEnvironmentVariable("SWXDesktopLauncherCas")?.Replace("CASTGC=", "") ?? "";

            Uri casServerUri = new Uri(Environment.GetEnvironmentVariable("SWXDesktopLauncherPassportUrl") ?? "");

            //Passport = eu1-ds-iam.3dexperience.3ds.com a base domain on .com is not correct for 3ds not suitable with CookieContainer, to avoid adding more config (too much) remove first element of 
            // the domain e.g. : remove "eu1-ds-iam." will result in "3dexperience.3ds.com" wich is the accepted format
            string casCookieDomain = string.Join(".", casServerUri.Host.Split('.').Skip(1));

            // Two cookies carry the same ticket: CASTGC, and CASTGC_ followed by the lowercased
            // tenant, for example CASTGC_t1 for tenant T1. Both are marked Secure, so they are
            // sent only over HTTPS.
            result.Cookies.Add(casServerUri, new Cookie("CASTGC", casTGT, "/", casCookieDomain) { Secure = true });
            result.Cookies.Add(casServerUri, new Cookie($"CASTGC_{result.PlatformTenant.ToLower()}", casTGT, "/", casCookieDomain) { Secure = true });

            // Removing the five variables from the process after reading them means a later
            // AllConnectionInformationAvailableInEnvironmentVariable call returns false.
            if (cleanEnvVar)
            {
                Environment.SetEnvironmentVariable("SWXDesktopLauncherMyAppsUrl", null);
                Environment.SetEnvironmentVariable("SWXDesktopLauncherRegistryUrl", null);
                Environment.SetEnvironmentVariable("SWXDesktopLauncherTenant", null);
                Environment.SetEnvironmentVariable("SWXDesktopLauncherCas", null);
                Environment.SetEnvironmentVariable("SWXDesktopLauncherPassportUrl", null);
            }

            return result;
        }

        public static bool AllConnectionInformationAvailableInEnvironmentVariable()
        {
            var myAppServiceUrl = Environment.GetEnvironmentVariable("SWXDesktopLauncherMyAppsUrl");
            var registryUrl = Environment.GetEnvironmentVariable("SWXDesktopLauncherRegistryUrl");
            var platformTenant = Environment.GetEnvironmentVariable("SWXDesktopLauncherTenant");
            var casTGT = Environment.GetEnvironmentVariable("SWXDesktopLauncherCas");
            var passportUrl = Environment.GetEnvironmentVariable("SWXDesktopLauncherPassportUrl");

            // True only when all five variables are non-empty. It does not check that the passport
            // URL parses.
            return (!string.IsNullOrEmpty(myAppServiceUrl) &&
                    !string.IsNullOrEmpty(platformTenant) &&
                    !string.IsNullOrEmpty(casTGT) &&
                    !string.IsNullOrEmpty(passportUrl) &&
                    !string.IsNullOrEmpty(registryUrl));
        }

        /// <summary>
        /// Returns a copy built by the copy constructor, so it shares the source's CookieContainer.
        /// </summary>
        public virtual object Clone()
        {
            return new PlatformConnectionInfo(this);
        }

        public override string ToString()
        {
            // Password and cookies are left out of the text.
            return $"Username: {Username} - PlatformTenant: {PlatformTenant} - CompassUrl: {CompassServiceUrl} - RegistryUrl: {RegistryServiceUrl}";
        }
    }
}
