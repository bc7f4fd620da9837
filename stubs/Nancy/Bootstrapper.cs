// Stands in for Nancy 1.x: DefaultNancyBootstrapper with the hooks the programs override, its
// pipelines (Nancy.Bootstrapper), IRootPathProvider, the static content conventions
// (Nancy.Conventions), TinyIoCContainer and DiagnosticsConfiguration.
using System;
using System.Collections.Generic;
using System.IO;
using Nancy.Bootstrapper;
using Nancy.Conventions;
using Nancy.Diagnostics;
using Nancy.Responses;
using Nancy.TinyIoc;

namespace Nancy
{
    /// <summary>
    /// A host started without a bootstrapper uses the entry assembly's subclass of this one when it
    /// has one, else this one.
    /// </summary>
    public class DefaultNancyBootstrapper
    {
        /// <summary>Called for each request, before it is answered, with that request's pipelines.</summary>
        protected internal virtual void RequestStartup(TinyIoCContainer container, IPipelines pipelines, NancyContext context)
        {
        }

        protected internal virtual void ConfigureConventions(NancyConventions conventions)
        {
        }

        /// <summary>The program's own IRootPathProvider when it has one; else the application's directory.</summary>
        protected internal virtual IRootPathProvider RootPathProvider => AssemblyScanner.Create<IRootPathProvider>(GetType().Assembly);

        /// <summary>The diagnostics dashboard is not rebuilt; the setting is only carried.</summary>
        protected internal virtual DiagnosticsConfiguration DiagnosticsConfiguration => new DiagnosticsConfiguration();
    }

    public interface IRootPathProvider
    {
        string GetRootPath();
    }

    public class AfterPipeline
    {
        internal readonly List<Action<NancyContext>> Items = new List<Action<NancyContext>>();

        public void AddItemToEndOfPipeline(Action<NancyContext> item) => Items.Add(item);

        public static AfterPipeline operator +(AfterPipeline pipeline, Action<NancyContext> item)
        {
            pipeline.AddItemToEndOfPipeline(item);
            return pipeline;
        }
    }

    /// <summary>The first hook that returns something other than null answers the failed request.</summary>
    public class ErrorPipeline
    {
        internal readonly List<Func<NancyContext, Exception, dynamic>> Items = new List<Func<NancyContext, Exception, dynamic>>();

        public static ErrorPipeline operator +(ErrorPipeline pipeline, Func<NancyContext, Exception, dynamic> item)
        {
            pipeline.Items.Add(item);
            return pipeline;
        }
    }
}

namespace Nancy.Bootstrapper
{
    public interface IPipelines
    {
        AfterPipeline AfterRequest { get; set; }
        ErrorPipeline OnError { get; set; }
    }

    internal class Pipelines : IPipelines
    {
        public AfterPipeline AfterRequest { get; set; } = new AfterPipeline();
        public ErrorPipeline OnError { get; set; } = new ErrorPipeline();
    }
}

namespace Nancy.Conventions
{
    public class NancyConventions
    {
        /// <summary>Tried in order before the routes; by default the "Content" folder is served.</summary>
        public IList<Func<NancyContext, string, Response>> StaticContentsConventions { get; } =
            new List<Func<NancyContext, string, Response>> { StaticContentConventionBuilder.AddDirectory("Content") };
    }

    public static class StaticContentConventionBuilder
    {
        /// <summary>
        /// Serves GET /requestedPath/... from the folder contentPath (requestedPath when not given),
        /// taken relative to the root path; gives null when no such file exists.
        /// </summary>
        public static Func<NancyContext, string, Response> AddDirectory(string requestedPath, string contentPath = null)
        {
            var prefix = "/" + requestedPath.Trim('/') + "/";
            return (context, root) =>
            {
                var path = context.Request.Path;
                if (context.Request.Method != "GET" || !path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
                var file = Path.Combine(root, contentPath ?? requestedPath, path.Substring(prefix.Length));
                return File.Exists(file) ? new StreamResponse(() => File.OpenRead(file), MimeTypes.GetMimeType(file)) : null;
            };
        }
    }
}

namespace Nancy.TinyIoc
{
    /// <summary>Handed to RequestStartup; the stand-in builds modules itself and registers nothing here.</summary>
    public sealed class TinyIoCContainer
    {
    }
}

namespace Nancy.Diagnostics
{
    public class DiagnosticsConfiguration
    {
        public string Password { get; set; }
    }
}

namespace Nancy.Security
{
    /// <summary>011's Bootstrapper imports this namespace and calls nothing of it.</summary>
    internal static class Unused
    {
    }
}

namespace Nancy.ModelBinding
{
    /// <summary>009's DriverModule imports this namespace and calls nothing of it.</summary>
    internal static class Unused
    {
    }
}
