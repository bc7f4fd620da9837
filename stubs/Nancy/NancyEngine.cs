// Stands in for Nancy 1.x: finding the modules and the bootstrapper, matching routes (with
// Nancy.Routing.Constraints) and answering a request through the bootstrapper's pipelines.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Nancy.Bootstrapper;
using Nancy.Conventions;
using Nancy.Responses.Negotiation;
using Nancy.Routing.Constraints;
using Nancy.TinyIoc;

namespace Nancy
{
    /// <summary>
    /// Finds what the program does not name: its NancyModule subclasses, its bootstrapper and its
    /// root path provider, in the loaded assemblies that reference Nancy and in those the entry
    /// assembly references.
    /// </summary>
    internal static class AssemblyScanner
    {
        internal static List<Type> Types()
        {
            foreach (var name in Assembly.GetEntryAssembly()?.GetReferencedAssemblies() ?? new AssemblyName[0])
            {
                try
                {
                    Assembly.Load(name);
                }
                catch (Exception)
                {
                    // An assembly that cannot be loaded holds no module that could answer.
                }
            }
            var types = new List<Type>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                try
                {
                    if (assembly.GetReferencedAssemblies().Any(reference => reference.Name == "Nancy"))
                    {
                        types.AddRange(assembly.GetTypes());
                    }
                }
                catch (ReflectionTypeLoadException e)
                {
                    types.AddRange(e.Types.Where(type => type != null));
                }
            }
            return types.Where(type => type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type.GetConstructor(Type.EmptyTypes) != null).ToList();
        }

        /// <summary>
        /// Which of several candidates is the program's own, highest first: the entry assembly;
        /// then the favoured one (the assembly of the host's bootstrapper); then the assembly that
        /// references more of the loaded ones. An assembly always references more than those it
        /// builds on, so a part's modules win over those of the libraries it references.
        /// </summary>
        internal static int Rank(Assembly assembly, Assembly favoured)
        {
            if (assembly == Assembly.GetEntryAssembly())
            {
                return int.MaxValue;
            }
            if (assembly == favoured)
            {
                return int.MaxValue - 1;
            }
            var loaded = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).GroupBy(a => a.GetName().Name).ToDictionary(g => g.Key, g => g.First());
            var seen = new HashSet<string>();
            var todo = new Stack<Assembly>(new[] { assembly });
            while (todo.Count > 0)
            {
                foreach (var reference in todo.Pop().GetReferencedAssemblies())
                {
                    if (seen.Add(reference.Name) && loaded.TryGetValue(reference.Name, out var next))
                    {
                        todo.Push(next);
                    }
                }
            }
            return seen.Count;
        }

        /// <summary>
        /// An assembly that holds its own bootstrapper is a program (Compass.exe, the exam driver): its
        /// modules answer only in a host that is its own (entry assembly or host's bootstrapper), so a
        /// process that has loaded it, such as the test host, keeps its routes out of other hosts.
        /// </summary>
        internal static bool IsOtherProgram(Assembly assembly, Assembly own, List<Type> types)
        {
            return assembly != Assembly.GetEntryAssembly() && assembly != own &&
                   types.Any(t => t.Assembly == assembly && typeof(DefaultNancyBootstrapper).IsAssignableFrom(t));
        }

        /// <summary>An instance of the program's own T, or null when it has none.</summary>
        internal static T Create<T>(Assembly favoured) where T : class
        {
            var types = Types();
            var type = types.Where(t => typeof(T).IsAssignableFrom(t) && !IsOtherProgram(t.Assembly, favoured, types)).OrderByDescending(t => Rank(t.Assembly, favoured)).FirstOrDefault();
            return type == null ? null : (T)Activator.CreateInstance(type);
        }
    }

    internal class NancyEngine
    {
        private readonly DefaultNancyBootstrapper _bootstrapper;
        private readonly NancyConventions _conventions = new NancyConventions();
        private readonly TinyIoCContainer _container = new TinyIoCContainer();
        private readonly string _rootPath;
        private readonly List<(Type Module, int Index, Route Route)> _routes = new List<(Type, int, Route)>();

        /// <summary>
        /// Where two modules register the same method and path, the one of the program's own
        /// assembly answers (see AssemblyScanner.Rank): the routes are kept in that order and the
        /// first of the best matches wins.
        /// </summary>
        internal NancyEngine(DefaultNancyBootstrapper bootstrapper)
        {
            var types = AssemblyScanner.Types();
            // Without one given, the entry assembly's bootstrapper, else the plain one.
            _bootstrapper = bootstrapper ?? types.Where(t => t.Assembly == Assembly.GetEntryAssembly() && typeof(DefaultNancyBootstrapper).IsAssignableFrom(t))
                .Select(t => (DefaultNancyBootstrapper)Activator.CreateInstance(t)).FirstOrDefault() ?? new DefaultNancyBootstrapper();
            _bootstrapper.ConfigureConventions(_conventions);
            _rootPath = _bootstrapper.RootPathProvider?.GetRootPath() ?? AppDomain.CurrentDomain.BaseDirectory;
            var favoured = _bootstrapper.GetType().Assembly;
            foreach (var type in types.Where(t => typeof(NancyModule).IsAssignableFrom(t) && !AssemblyScanner.IsOtherProgram(t.Assembly, favoured, types)).OrderByDescending(t => AssemblyScanner.Rank(t.Assembly, favoured)))
            {
                var routes = ((NancyModule)Activator.CreateInstance(type)).Routes;
                for (var i = 0; i < routes.Count; i++)
                {
                    _routes.Add((type, i, routes[i]));
                }
            }
        }

        /// <summary>
        /// Static content first, then the best matching route; an exception goes to the OnError
        /// hooks (500 when none answers); the AfterRequest hooks see every response.
        /// </summary>
        internal Response Handle(Request request)
        {
            var context = new NancyContext { Request = request, RootPath = _rootPath };
            var pipelines = new Pipelines();
            try
            {
                _bootstrapper.RequestStartup(_container, pipelines, context);
                context.Response = _conventions.StaticContentsConventions.Select(convention => convention(context, _rootPath)).FirstOrDefault(r => r != null)
                                   ?? Invoke(context);
            }
            catch (Exception e)
            {
                var handled = pipelines.OnError.Items.Select(hook => (object)hook(context, e)).FirstOrDefault(r => r != null);
                context.Response = handled == null ? ServerError(e) : ResponseNegotiator.ToResponse(handled);
            }
            foreach (var hook in pipelines.AfterRequest.Items)
            {
                hook(context);
            }
            return context.Response;
        }

        internal static Response ServerError(Exception e)
        {
            Response response = e.Message;
            response.StatusCode = HttpStatusCode.InternalServerError;
            return response;
        }

        private Response Invoke(NancyContext context)
        {
            var segments = context.Request.Path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            DynamicDictionary parameters = null;
            var best = default((Type Module, int Index, Route Route));
            var bestScore = -1;
            foreach (var entry in _routes.Where(r => r.Route.Method == context.Request.Method))
            {
                // An optional segment that the path leaves out counts nothing (a pattern longer than
                // the path matches only by leaving optional ones out; {*} takes at least one), so a
                // program's own "v1/x" route ties with a library's "{ver?}/v1/x" and then answers.
                var score = entry.Route.Segments.Sum(Weight) - Math.Max(0, entry.Route.Segments.Length - segments.Length);
                var match = score > bestScore ? Match(entry.Route.Segments, 0, segments, 0) : null;
                if (match != null)
                {
                    parameters = match;
                    best = entry;
                    bestScore = score;
                }
            }
            if (parameters == null)
            {
                return new Response { StatusCode = HttpStatusCode.NotFound };
            }
            var module = (NancyModule)Activator.CreateInstance(best.Module);
            module.Context = context;
            return ResponseNegotiator.ToResponse(module.Routes[best.Index].Action(parameters));
        }

        /// <summary>A literal segment counts most, then {name:constraint}, {name}, {name?} and {*}.</summary>
        private static int Weight(string segment)
        {
            return !segment.StartsWith("{") ? 4 : segment.Contains("*") ? 0 : segment.Contains("?") ? 1 : segment.Contains(":") ? 3 : 2;
        }

        /// <summary>
        /// Matches pattern[p..] against the path's segments[s..]: literals ignore case, {name} takes
        /// one segment, {name?} or {name?default} may be left out, {*} or {*name} takes the rest.
        /// Gives the captured parameters, or null when the route does not match.
        /// </summary>
        private static DynamicDictionary Match(string[] pattern, int p, string[] segments, int s)
        {
            if (p == pattern.Length)
            {
                return s == segments.Length ? new DynamicDictionary() : null;
            }
            var segment = pattern[p];
            if (!segment.StartsWith("{"))
            {
                return s < segments.Length && string.Equals(segment, segments[s], StringComparison.OrdinalIgnoreCase) ? Match(pattern, p + 1, segments, s + 1) : null;
            }
            var name = segment.Substring(1, segment.Length - 2);
            if (name.StartsWith("*"))
            {
                for (var end = segments.Length; end > s; end--)
                {
                    var rest = Match(pattern, p + 1, segments, end);
                    if (rest != null)
                    {
                        rest[name.Substring(1)] = string.Join("/", segments, s, end - s);
                        return rest;
                    }
                }
                return null;
            }
            var optional = name.IndexOf('?');
            var fallback = optional < 0 ? null : name.Substring(optional + 1);
            name = optional < 0 ? name : name.Substring(0, optional);
            var colon = name.IndexOf(':');
            var constraint = colon < 0 ? null : name.Substring(colon + 1);
            name = colon < 0 ? name : name.Substring(0, colon);
            if (s < segments.Length && (constraint == null || RouteConstraints.Accepts(constraint, segments[s])))
            {
                var taken = Match(pattern, p + 1, segments, s + 1);
                if (taken != null)
                {
                    taken[name] = segments[s];
                    return taken;
                }
            }
            var skipped = optional < 0 ? null : Match(pattern, p + 1, segments, s);
            if (skipped != null && fallback != "")
            {
                skipped[name] = fallback;
            }
            return skipped;
        }
    }
}

namespace Nancy.Routing.Constraints
{
    internal static class RouteConstraints
    {
        /// <summary>The constraints the routes use: {name:int}. A segment under any other constraint does not match.</summary>
        internal static bool Accepts(string constraint, string value)
        {
            return constraint == "int" && int.TryParse(value, out _);
        }
    }
}
