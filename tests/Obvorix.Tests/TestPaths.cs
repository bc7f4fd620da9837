/*
 * Resolves the Data folder under the test run's base directory.
 */
using System;
using System.IO;

namespace Obvorix.Tests
{
    internal static class TestPaths
    {
        public static string DataDir => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
    }
}
