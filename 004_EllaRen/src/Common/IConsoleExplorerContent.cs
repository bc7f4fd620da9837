/*
 * Contracts for hosted pages: flags telling the host whether to draw a header and footer, events
 * asking it to close, relayout, localize or track loading, and initialize/save steps for nested
 * sub-content.
 */
using System;
using Obvorix.Common;

namespace EllaRen.Common
{
    public interface IConsoleExplorerContent
    {
        bool ShowHeader { get; }
        bool ShowFooter { get; }

        event Action<IConsoleExplorerContent> OnClose;
        event Action<IConsoleExplorerContent> OnLayoutChanged;
        event Action<IConsoleExplorerContent> OnLocalizationNeeded;
        event Action<IConsoleExplorerContent> OnLoadStarted;
        event Action<IConsoleExplorerContent> OnLoadCompleted;
    }

    public interface IConsoleExplorerSubContent
    {
        OperationResult InitializeContent();
        OperationResult SaveContent();
    }
}
