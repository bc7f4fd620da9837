/*
 * Checks CertificateUtility against a sample certutil listing from the test data. One test parses
 * the listing into certificate records. The other runs the full CreateCert step in a scratch
 * folder and reads back the LocalCerts.json it writes.
 */
using System;
using System.IO;
using DriverDiagnostics;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Obvorix.Tests.Diagnostics
{
    public class CertificateUtilityTests
    {
        private static readonly string Listing = Path.Combine(TestPaths.DataDir, "Diagnostics", "certutil.txt");

        [Fact]
        public void ParsesEachCertificateBlockOfACertutilListing()
        {
            var certs = CertificateUtility.ParseCertificateStore(File.ReadAllText(Listing));

            Assert.Equal(2, certs.Count);
            Assert.Equal("Certificate 0", certs[0].Name);
            Assert.Equal("CN=localhost", certs[0].Issuer);
            Assert.Equal("5f1e2d3c4b5a", certs[0].SerialNumber);
            Assert.Equal("1/1/2020 12:00 AM", certs[0].StartDate);
            // EndDate comes back as a DateTime, while StartDate stays the listing's raw text.
            Assert.Equal(new DateTime(2099, 12, 31, 23, 59, 0), certs[0].EndDate);
            Assert.False(certs[0].HasError);
            Assert.Equal("CN=Example Root CA", certs[1].Issuer);
            Assert.True(certs[1].HasError);
        }

        [Fact]
        public void SoundLocalhostCertificateIsKeptAndWrittenToLocalCerts()
        {
            var dir = Path.Combine(Path.GetTempPath(), "diag015-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            CertificateUtility.OutputDirectory = dir;
            // The listing goes to the path CreateCert reads by default, so its input is the same
            // two blocks as above. Only the error-free localhost block is expected to reach the
            // JSON.
            File.Copy(Listing, CertificateUtility.DefaultCertFilepath);

            CertificateUtility.CreateCert();

            var certs = (JArray)JObject.Parse(File.ReadAllText(Path.Combine(dir, "LocalCerts.json")))["Certificates"];
            Assert.Single(certs);
            Assert.Equal("CN=localhost", (string)certs[0]["Issuer"]);
            Directory.Delete(dir, true);
        }
    }
}
