// Stand-in for the local update service (ObvorixNow) that 006 UpdateServicesAPI calls at
// RegistryUtilities.UpdateServiceUrl: the Packages/, Status/, Upload/ and Settings/ routes and
// offline/sync/ClearSyncState, on servers.json's "update" section. A download brings a package's
// installed version up to its available one at once (no files are fetched); uploads are queued
// and sent by Upload/UploadAll or Upload/UploadMetrics; files named by path must exist here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Stubs.Servers
{
    static class UpdateService
    {
        public static object Handle(Call c)
        {
            var update = (JObject)Program.Store["update"];
            var settings = (JObject)update["settings"];
            switch (c.Route)
            {
                case "post packages/downloadwait":
                case "post packages/download":
                    return Download(update, c.Json["packagename"].Select(n => Package((string)n) ?? throw new HttpError(404, "Unknown package " + n)));
                case "get packages/updateall": return Download(update, Outdated());
                case "post packages/updatepackagelist": return Download(update, Outdated().Where(p => c.Json.Any(n => Program.Same(p["PackageID"], n))));
                case "get packages/updatelan":
                    var waiting = Outdated().ToList();
                    Download(update, waiting);
                    return waiting.Count == 0;
                case "post packages/updateexamavailable": return Package((string)c.Json) is JObject exam && IsOutdated(exam);
                case "post packages/getfileversion": return (string)Package((string)c.Json)?["InstalledVersion"] ?? "";
                case "get packages/downloaded": return Program.All("update.packages").Where(p => p["InstalledVersion"]?.Type == JTokenType.String).Select(Status);
                case "get status/currentdownload": return update["download"];
                case "get status/service": return new { Running = true, Responding = true };
                case "get status/packages": return Program.All("update.packages").Select(Status);
                case "get status/update": return Outdated().Any();
                case "get status/updatecount": return new { packagecount = Outdated().Count() };
                case "post upload/uploadexam":
                case "post upload/uploadsupplemental":
                case "post upload/uploadlogs":
                    return Queue(c, c.Arg("examid") ?? throw new HttpError(400, "No examid."));
                case "post upload/uploadexamresult":
                case "post upload/uploadessential":
                    return Queue(c, c.Json as JObject ?? throw new HttpError(400, "No exam result."));
                case "post upload/uploadazurelogs":
                    return Queue(c, ((string)c.Json)?.Contains("_") == true ? c.Json : throw new HttpError(400, "Expected candidateExamId_regId."));
                case "post upload/uploadfile":
                case "post upload/uploaderrorlogs":
                    var path = (string)c.Json;
                    return Queue(c, File.Exists(path) ? new JObject { ["File"] = path, ["Size"] = new FileInfo(path).Length } : throw new HttpError(404, "No file " + path));
                case "get upload/uploadall":
                case "get upload/uploadmetrics":
                    foreach (var queued in Program.All("update.uploads").Where(u => (string)u["Status"] == "Queued"))
                        queued["Status"] = "Uploaded";
                    return UploadStatus();
                case "get upload": return UploadStatus();
                case "get settings/getcompassrestartstatus": return new { triggerRestart = update["triggerRestart"] };
                case "post settings/postcompassrestartstatus":
                    update["triggerRestart"] = (bool)c.Json;
                    return new { triggerRestart = update["triggerRestart"] };
                case "get settings/isprod": return update["isProd"];
                case "get settings/gettestcenterid": return settings.SelectToken("testCenter.customerID");
                case "get settings/readconfig": return new { centerid = settings.SelectToken("testCenter.customerID") };
                case "get settings": return settings;
                case "post settings/settestcenter":
                    settings["testCenter"] = c.Json;
                    return settings;
                case "post settings/consoleargs": return Arguments(settings, c.Json.Values<string>());
                case "post settings":
                case "post settings/setsettingsfromconfig":
                    settings.Merge(c.Json, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                    return settings;
                case "post offline/sync/clearsyncstate":
                    update["offline"]["syncStatus"] = "";
                    return update["offline"];
            }
            return null;
        }

        static JObject Package(string id) => Program.Find("update.packages", "PackageID", id);

        static bool IsOutdated(JObject package) => !Program.Same(package["InstalledVersion"], package["Version"]);

        static IEnumerable<JObject> Outdated() => Program.All("update.packages").Where(IsOutdated);

        /// <summary>A package as an Obvorix.Data.UpdateServices.ExamStatus.</summary>
        static object Status(JObject p) => new
        {
            MetaPackageID = p["PackageID"], ExamDescription = p["Description"], DownloadSize = p["Size"],
            CurrentStatus = p["InstalledVersion"]?.Type != JTokenType.String ? "NotInstalled" : IsOutdated(p) ? "UpdateAvailable" : "Installed",
            DownloadPercent = IsOutdated(p) ? 0 : 100
        };

        static object Download(JObject update, IEnumerable<JObject> packages)
        {
            var list = packages.ToList();
            foreach (var p in list)
                p["InstalledVersion"] = p["Version"];
            update["download"] = new JObject
            {
                ["IsDownloading"] = false, ["HasCompleted"] = true,
                ["PackagesToDownloadCount"] = list.Count, ["DownloadedPackages"] = list.Count
            };
            return list.Select(Status);
        }

        static object Queue(Call c, JToken item)
        {
            Program.Add("update.uploads", new JObject { ["Kind"] = c.Path.Split('/').Last(), ["Item"] = item, ["Status"] = "Queued", ["Received"] = DateTime.UtcNow });
            return UploadStatus();
        }

        static object UploadStatus()
        {
            var uploads = Program.All("update.uploads").ToList();
            return new { Uploading = false, Queued = uploads.Count(u => (string)u["Status"] == "Queued"), Uploaded = uploads.Count(u => (string)u["Status"] == "Uploaded") };
        }

        /// <summary>Keeps the console's /Name=Value arguments; /TestCenterID= sets the test centre.</summary>
        static object Arguments(JObject settings, IEnumerable<string> args)
        {
            var kept = (JObject)(settings["args"] ?? (settings["args"] = new JObject()));
            foreach (var arg in args.Where(a => a.Contains("=")))
            {
                var name = arg.Substring(0, arg.IndexOf('=')).TrimStart('/', '-');
                kept[name] = arg.Split('=').Last().Replace("\"", "");
                if (name.Equals("TestCenterID", StringComparison.OrdinalIgnoreCase))
                    settings["testCenter"]["customerID"] = kept[name];
            }
            return settings;
        }
    }
}
