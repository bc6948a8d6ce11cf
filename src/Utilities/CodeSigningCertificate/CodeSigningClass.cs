/*
 * Installs the application's code-signing certificate. The public entry point loads a PFX file
 * from the start folder and adds it to the current user's TrustedPublisher store, or only writes a
 * log line when the store already holds it.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace SELDALIX.SSP.Utilities.CodeSigningCertificate
{
    public class CodeSigningClass
    {
        #region Methods

        public static void ManageCertificate(string appStartPath)
        {
            addCertificate(appStartPath);
        }

        private static void addCertificate(string appStartPath)
        {
            // A backslash is inserted between appStartPath and the file name, and the constructor
            // throws if that file is missing or cannot be read.
            X509Certificate2 SSPCodeCertificate = new X509Certificate2(appStartPath + "\\SSPCodeSigningCertificateV2.pfx", "<certificate-password>");

            X509Store store = new X509Store(StoreName.TrustedPublisher);

            store.Open(OpenFlags.ReadWrite);
            if (!IsCertificateExist(store, SSPCodeCertificate))
            {
                store.Add(SSPCodeCertificate);
            }
            else
            {
                DebugLogging.LogWrite("Code signing certificate is already in place #StoreName.TrustedPublisher#");
            }
            store.Close(); // after adding the certificate, close the certificate store. 
        }

        private static bool IsCertificateExist(X509Store store, X509Certificate2 certificate)
        {
            store.Open(OpenFlags.ReadWrite);
            X509Certificate2Collection certificateCollection = store.Certificates;
            // Contains relies on certificate equality, which compares the issuer and the serial
            // number.
            if (certificateCollection.Contains(certificate))
            {
                return true;
            }
            return false;
        }

        #endregion Methods
    }
}
