/*
 * Holds the minimize behavior; new instances default to minimizing with a taskbar entry.
 */
using Obvorix.Data.Enums;

namespace Obvorix.Common.Windows
{
	public sealed class ApplicationDisplaySettings
	{
		public ApplicationDisplaySettings ( )
		{
			MinimizeBehavior = MinimizeBehaviors.MinimizeAndShowInTaskBar;
		}

		public MinimizeBehaviors MinimizeBehavior { get; set; }
	}
}
