/*
 * Holds the fields read from one certificate block of certutil store output, plus a flag raised
 * when that block reports a problem.
 */
using System;

namespace DriverDiagnostics
{
    public class Certificate
    {
        public string Name { get; set; }
        public string Issuer { get; set; }
        public string SerialNumber { get; set; }
        public string StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool HasError { get; set; }
    }
}
