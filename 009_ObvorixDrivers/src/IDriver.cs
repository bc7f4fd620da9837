using System;
using System.Linq;

using Obvorix.Data;
using Obvorix.Common;

namespace Obvorix.Drivers {
    /// <summary>
    /// Defines the initialize, start exam, and clean up methods for a driver.
    /// </summary>
    public interface IDriver : IDisposable {
        /// <summary>
        /// Get/Set the parameters that are passed in from the kiosk exe to the driver.
        /// </summary>
        DriverExamData StartExamData { get; set; }

        /// <summary>
        /// Start then exam.
        /// </summary>
        /// <param name="StartExamData">DriverExamData with the parameters passed in from the kiosk exe to the driver.</param>
        void StartExam(DriverExamData StartExamData);

        /// <summary>
        /// Method to cleanup the driver after an exam is completed.
        /// </summary>
        /// <returns>OperationResult with either success or failure.</returns>
        OperationResult ExamCleanup();

        /// <summary>
        /// Returns whether the exam identified by ExamID can be delivered by this driver.
        /// </summary>
        bool IsExamAvailable(object ExamID);

        /// <summary>
        /// Method to remove result files after failed submission.
        /// </summary>
        /// <param name="ClientExamID">Client Exam ID.</param>
        /// <returns>OperationResult with either success or failure.</returns>
        OperationResult ResultCleanup(Object ClientExamID);
    }

    /// <summary>
    /// Enum of message types delegations.
    /// </summary>
    public enum DriverMessageTypes {
        /// <summary>
        /// Values start at zero and follow declaration order, so reordering or inserting members
        /// changes the number sent for every later message.
        /// </summary>
        GetDriverConfig = 0,
        GetEnvironmentConfig,
        PauseDriver,
        ResumeDriver,
        ReleaseLockdown,
        EngageLockdown,
        EndExamNowGracefully,
        EndExamStop,
        ThrowError,
        ToggleQAMode
    }
}
