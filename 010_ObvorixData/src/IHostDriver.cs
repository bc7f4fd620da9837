/*
 * Host driver contract: a status callback with an untyped payload, settable exam and init data,
 * and a display name.
 */
using System;

namespace Obvorix.Data
{
    public delegate void ShowDialog(String message);

    public interface IHostDriver
    {
        void ClientStatusCallback(DriverStatusTypes status, object statusObject);
        DriverExamData StartExamData { get; set; }
        DriverInitData InitData { get; set; }
        string DriverDisplayName { get; set; }
    }
}
