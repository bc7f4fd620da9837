/*
 * Shared numeric constants for the web request timeout, the download chunk size and the attempt
 * count.
 */
using System;

namespace Obvorix.Data
{
    public static class FrameworkConstants
    {
        public const Int32 WEB_REQUEST_TIMEOUT = 60000;
        public const Int32 FILE_DOWNLOAD_CHUNK_SIZE = 4096;
        public const Int32 ATTEMPT_COUNT = 10;
    }
}
