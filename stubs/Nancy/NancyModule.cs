// Stands in for Nancy 1.x: NancyModule with its route indexers, View, ViewBag and Response.AsJson.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nancy.Responses;

namespace Nancy
{
    /// <summary>
    /// A module registers its routes in its constructor, relative to its module path. The host
    /// finds every module itself and makes a new instance for each request it answers.
    /// </summary>
    public abstract class NancyModule
    {
        internal readonly List<Route> Routes = new List<Route>();
        private readonly string _modulePath;

        protected NancyModule() : this("")
        {
        }

        protected NancyModule(string modulePath)
        {
            _modulePath = modulePath;
            Get = new RouteBuilder("GET", this);
            Post = new RouteBuilder("POST", this);
            View = new ViewRenderer(this);
        }

        public RouteBuilder Get { get; }
        public RouteBuilder Post { get; }
        public NancyContext Context { get; set; }
        public Request Request => Context?.Request;
        public dynamic ViewBag { get; } = new DynamicDictionary();
        public ViewRenderer View { get; }
        public ResponseFormatter Response { get; } = new ResponseFormatter();

        public class RouteBuilder
        {
            private readonly string _method;
            private readonly NancyModule _module;

            internal RouteBuilder(string method, NancyModule module)
            {
                _method = method;
                _module = module;
            }

            public Func<dynamic, dynamic> this[string path]
            {
                set { _module.Routes.Add(new Route(_method, _module._modulePath + "/" + path, value)); }
            }
        }

        /// <summary>
        /// No view engine: the named view file is sent as it stands, looked up under the root path
        /// in Views/&lt;module name&gt;, Views and the root itself, with or without an extension.
        /// </summary>
        public class ViewRenderer
        {
            private readonly NancyModule _module;

            internal ViewRenderer(NancyModule module)
            {
                _module = module;
            }

            public Response this[string viewName]
            {
                get
                {
                    var root = _module.Context.RootPath;
                    var moduleName = _module.GetType().Name;
                    moduleName = moduleName.EndsWith("Module") ? moduleName.Substring(0, moduleName.Length - 6) : moduleName;
                    var file = (from dir in new[] { Path.Combine("Views", moduleName), "Views", "" }
                                from ext in new[] { "", ".cshtml", ".sshtml", ".html", ".htm" }
                                select Path.Combine(root, dir, viewName + ext)).FirstOrDefault(File.Exists);
                    if (file == null)
                    {
                        throw new FileNotFoundException($"View '{viewName}' was not found under {root}", viewName);
                    }
                    return new StreamResponse(() => File.OpenRead(file), "text/html");
                }
            }
        }

        public class ResponseFormatter
        {
            public Response AsJson(object model, HttpStatusCode statusCode = HttpStatusCode.OK)
            {
                return new JsonResponse(model, new DefaultJsonSerializer()) { StatusCode = statusCode };
            }
        }
    }

    /// <summary>A route as a module registered it: method, path segments and handler.</summary>
    internal class Route
    {
        internal readonly string Method;
        internal readonly string[] Segments;
        internal readonly Func<dynamic, dynamic> Action;

        internal Route(string method, string path, Func<dynamic, dynamic> action)
        {
            Method = method;
            Segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            Action = action;
        }
    }
}
