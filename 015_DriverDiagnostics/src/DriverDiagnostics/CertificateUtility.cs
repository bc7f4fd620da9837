/*
 * Checks the machine's personal certificate store for a localhost-issued certificate and rebuilds
 * it when it is missing, duplicated, faulty or expired. CheckCert runs certutil and saves its text
 * to DefaultCertFilepath. CreateCert must come after it: it passes that text to the private
 * constructor, which parses it with ParseCertificateStore and ParseCertificate, picks a repair
 * path and writes the parsed list to LocalCerts.json. A repair first deletes the existing
 * localhost SSL certificates through a PowerShell runspace, then creates a new one with a
 * command-line admin tool, then reads the store again and logs whether the result is valid.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management.Automation;
using DriverDiagnostics.Properties;
using log4net;
using Newtonsoft.Json;

namespace DriverDiagnostics
{
    public class CertificateUtility
    {
        public static string OutputDirectory = Resources.OutputDirectory;
        private static readonly ILog Log = LogManager.GetLogger(typeof(CertificateUtility));
        public List<Certificate> Certificates { get; private set; }

        /// <summary>
        /// The path is rebuilt from OutputDirectory on each use, so assigning OutputDirectory first
        /// moves both the file CheckCert writes and the file CreateCert reads.
        /// </summary>
        public static string DefaultCertFilepath => Path.Combine(OutputDirectory, "certutil.txt");

        private CertificateUtility(string certUtilString)
        {
            Log.Info("Checking local certificates for errors");

            // Keeps only certificates whose issuer contains "localhost" in any case; a certificate
            // with no issuer is dropped because the lifted null comparison with 0 is false.
            this.Certificates = ParseCertificateStore(certUtilString)?.Where(cert => cert?.Issuer?.IndexOf("localhost", StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();

            // The branches run in this order, so two localhost certificates are rebuilt even when
            // both are valid, and the error and expiry checks only ever see a single certificate.
            if(!Certificates.Any())
            {
                Log.Info("No certs were found with localhost as issuer.");
                CreateLocalCerts();
            }
            else if(Certificates.Count() > 1)
            {
                Log.Info("More than 1 certs were found with localhost as issuer.");
                // Removal must run before creation because the removal script deletes every
                // localhost SSL certificate in the machine store, which would include a newly
                // created one.
                RemoveLocalCerts();
                CreateLocalCerts();
            }
            else if(Certificates.Any(cert => cert.HasError))
            {
                Log.Info("Certs were found with localhost as issuer but have errors.");
                RemoveLocalCerts();
                CreateLocalCerts();
            }
            else if(Certificates.Any(cert => DateTime.Now >= cert.EndDate))
            {
                Log.Info("Certs were found with localhost as issuer but have expired.");
                RemoveLocalCerts();
                CreateLocalCerts();
            }
            else
            {
                Log.Info("Diagnostics did not find any issues with the Certificate store on this local machine.");
            }
        }

        public static void CheckCert()
        {
            Log.Info("Getting local certificates");
            RunCmdProcess("certutil", "-store MY", DefaultCertFilepath);
        }

        public static CertificateUtility CreateCert()
        {
            // File.ReadAllText throws if CheckCert has not written this file yet; any repair runs
            // inside the constructor before the JSON is written.
            var certs = new CertificateUtility(File.ReadAllText(DefaultCertFilepath));
            // The JSON holds the Certificates list as it was parsed before any repair, not the
            // store's state after it.
            File.WriteAllText(
                Path.Combine(OutputDirectory, "LocalCerts.json"),
                JsonConvert.SerializeObject(certs, Formatting.Indented));
            return certs;
        }

        private static void CreateLocalCerts()
        {
            Log.Info("Creating self-signed localhost SSL certificate and saving it to the local machine.");

            // Prefers the 32-bit program files folder; if that variable is unset or its folder is
            // missing, it falls back to ProgramFiles and throws only when that variable is unset
            // as well.
            var progFilesPath = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            if(!Directory.Exists(progFilesPath))
            {
                var progFilesPath2 = Environment.GetEnvironmentVariable("ProgramFiles");
                if(progFilesPath2 == null)
                {
                    throw new FileNotFoundException(
                        "Cannot find the program files path, unable to create certificate");
                }

                progFilesPath = progFilesPath2;
            }

            // Asks the tool to bind a self-signed certificate to the localhost SSL URL on port
            // 44301; the tool's output goes to a file named CreateLocalhostOutput, resolved
            // against the working directory rather than OutputDirectory.
            RunCmdProcess(
                Path.Combine(progFilesPath, "IIS Express", "IisExpressAdminCmd.exe"),
                "setupsslUrl -url:https://localhost:44301/ -UseSelfSigned",
                "CreateLocalhostOutput");
            CheckAndReportOnCreation();
        }

        private static void CheckAndReportOnCreation()
        {
            // The store is read again into a separate file, so certutil.txt keeps the snapshot
            // taken before the repair.
            var outputPath = Path.Combine(OutputDirectory, "newCertificate.txt");
            RunCmdProcess("certutil", "-store MY", outputPath);
            
            var certs = ParseCertificateStore(File.ReadAllText(outputPath)).Where(cert => cert.Issuer?.IndexOf("localhost", StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();
            // Any remaining localhost certificate that is faulty or expired marks the creation as
            // failed; the outcome is only logged, and nothing is thrown or retried.
            if(certs.Any(cert => cert.HasError || DateTime.Now >= cert.EndDate))
            {
                Log.Error("Self-Signed certificate failed to be created.");
            }
            else
            {
                Log.Info("Self-Signed certificate created.");
            }
        }

        private static void RemoveLocalCerts()
        {
            Log.Info("Attempting to remove all LocalMachine SSL certificates");
            // Selects the certificates in LocalMachine\My that can be used for server
            // authentication with DNS name localhost, and pipes each one to Remove-Item.
            RunPowershellScript(
                "Get-ChildItem -Path \"Cert:\\LocalMachine\\My\" -SSLServerAuthentication -DNSName \"localhost\" | Remove-Item");
        }

        /// <summary>
        /// Only standard output is captured; it is read to the end before the file is written, so
        /// the call blocks until the process closes bridator output.
        /// </summary>
        private static void RunCmdProcess(string processName, string argument, string saveFile)
        {
            // Shell execution must be off for standard output to be redirected.
            var startInfo = new ProcessStartInfo(processName, argument)
                            {
                                UseShellExecute = false,
                                RedirectStandardOutput = true
                            };
            using(var proc = Process.Start(startInfo))
            {
                using(var reader = proc.StandardOutput)
                {
                    var result = reader.ReadToEnd();
                    // Overwrites saveFile; a process that prints nothing leaves an empty file.
                    File.WriteAllText(saveFile, result);
                }
            }
        }

        public static void RunPowershellScript(string script)
        {
            using (RunspaceInvoke runSpace = new RunspaceInvoke())
            {
                // Loosens the execution policy for this process scope only, before the script runs
                // in the same runspace.
                runSpace.Invoke("Set-ExecutionPolicy RemoteSigned -Scope Process");
                runSpace.Invoke(script);
            }
        }

        /// <summary>
        /// Splits certutil output at blank lines and parses each block as one certificate; blocks
        /// that ParseCertificate rejects are dropped, and empty input yields an empty list.
        /// </summary>
        public static List<Certificate> ParseCertificateStore(string certUtilOutput)
        {
            List<Certificate> certificates = new List<Certificate>();

            foreach (var cert in certUtilOutput.Split(new[] { "\r\n\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                Certificate newCert = ParseCertificate(cert);
                if (newCert != null)
                {
                    certificates.Add(newCert);
                }
            }

            return certificates;
        }

        public static Certificate ParseCertificate(string certDetails)
        {
            // Blocks with fewer than two non-empty lines, such as a lone header, are not treated
            // as certificates.
            var splitDetails = certDetails.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            if (splitDetails.Length < 2)
            {
                return null;
            }

            Certificate cert = new Certificate();
            bool hasPassedEncryptionTest = false;
            foreach (var line in splitDetails)
            {
                // A banner line of equals signs carries the certificate label; every "=" is
                // stripped from it, including any inside the label.
                if(line.StartsWith("================"))
                {
                    cert.Name = line.Replace("=", "").Trim();
                }

                // At most one field branch applies per line; Replace removes the prefix and also
                // any later copy of the same text in the value.
                if (line.StartsWith("Issuer:") && cert != null)
                {
                    cert.Issuer = line.Replace("Issuer: ", "").Trim();
                }
                else if (line.StartsWith("Serial Number:") && cert != null)
                {
                    cert.SerialNumber = line.Replace("Serial Number: ", "").Trim();
                }
                else if (line.Contains("NotBefore:") && cert != null)
                {
                    cert.StartDate = line.Replace("NotBefore: ", "").Trim();
                }
                else if (line.Contains("NotAfter:") && cert != null)
                {
                    // If the date text does not parse, eDate is DateTime.MinValue, which the
                    // expiry checks treat as already expired.
                    DateTime.TryParse(line.Replace("NotAfter: ", "").Trim(), out var eDate);
                    cert.EndDate = eDate; 
                }

                // Runs on every line, field lines included, so an issuer that contains "error"
                // also flags the certificate; matching ignores case.
                if(line.IndexOf("error", StringComparison.CurrentCultureIgnoreCase) >= 0 || line.IndexOf("test Failed", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    cert.HasError = true;
                }
                else if(line.Equals("Encryption test passed"))
                {
                    hasPassedEncryptionTest = true;
                }
            }

            // A block with no exact "Encryption test passed" line is flagged even when no error
            // line appeared.
            if(!hasPassedEncryptionTest)
            {
                cert.HasError = true;
            }

            return cert;
        }
    }
}
