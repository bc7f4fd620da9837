/*
 * Sets up the Nancy host: it swaps the default static-file routes for three fixed folders and
 * resolves paths under Utilities.RootDir through CustomRootPathProvider. It also adds open CORS
 * headers to every response once each request finishes.
 */
using Nancy;
using Nancy.Conventions;

namespace Obvorix.Driver.BusinessLogic
{
    public class Bootstrapper : DefaultNancyBootstrapper
    {
        protected override void ConfigureConventions(NancyConventions conventions)
        {
            base.ConfigureConventions(conventions);
            // Clearing first drops Nancy's built-in static conventions, so only the three folders
            // added below are served; a request under /Content is read from Server/Content beneath
            // the root path.
            conventions.StaticContentsConventions.Clear();
            conventions.StaticContentsConventions.Add(StaticContentConventionBuilder.AddDirectory("Content", @"Server/Content"));
            conventions.StaticContentsConventions.Add(StaticContentConventionBuilder.AddDirectory("Scripts", @"Server/Scripts"));
            conventions.StaticContentsConventions.Add(StaticContentConventionBuilder.AddDirectory("Views"));
        }

        protected override Nancy.IRootPathProvider RootPathProvider
        {
            get { return new CustomRootPathProvider(); }
        }

        protected override void RequestStartup(Nancy.TinyIoc.TinyIoCContainer container, Nancy.Bootstrapper.IPipelines pipelines, Nancy.NancyContext context)
        {
            // This is added per request at the end of the after-request pipeline, so the headers
            // land on whatever response the route produced, and pages from any origin can call
            // with GET or POST.
            pipelines.AfterRequest.AddItemToEndOfPipeline((ctx) =>
            {
                ctx.Response
                    .WithHeader("Access-Control-Allow-Origin", "*")
                    .WithHeader("Access-Control-Allow-Methods", "POST,GET")
                    .WithHeader("Access-Control-Allow-Headers", "Accept, Origin, Content-type");
            });
        }
    }
    public class CustomRootPathProvider : IRootPathProvider
    {

        public string GetRootPath()
        {
            return Common.Utilities.RootDir;
        }
    }
}
