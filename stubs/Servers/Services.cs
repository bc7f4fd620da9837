// Stand-ins for three smaller servers, on servers.json's "lan", "labManager" and "sak" sections:
// the LAN server (006 LANAPI and Rest: api/v2/ServerIsRunning and api/v2/Language; 004's
// offline/UI/Status), the lab manager (006 AzureAPI: api/VmTestCenterInfo, api/CompassCloud/...,
// api/VmAgent/CompassState/LogCompassStateOnVm; 011 LabManagerModule: api/VmAgent/ExamComplete),
// which knows its virtual machines by name, and remote logging (006 SAKAPI: sak/SAKLogging/logMessages
// and sak/v1/FeatureFlag).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Stubs.Servers
{
    static class Services
    {
        public static object Lan(Call c)
        {
            var lan = Program.Store["lan"];
            switch (c.Route)
            {
                case "get api/v2/serverisrunning": return new { ServerIsRunning = true };
                case "get api/v2/language": return new { LanguageCode = lan["LanguageCode"] };
                case "get offline/ui/status": return new { syncStatus = lan["syncStatus"], lastSync = lan["lastSync"] };
            }
            return null;
        }

        public static object LabManager(Call c)
        {
            var name = c.Query("machineName") ?? c.Arg("MachineName");
            var machine = Program.Find("labManager.machines", "MachineName", name);
            if (machine == null && c.Route != "get api/compasscloud/checkiscompasscloudexam")
                throw new HttpError(404, "Unknown machine " + name);
            switch (c.Route)
            {
                case "get api/vmtestcenterinfo": return machine["TestCenter"];
                case "get api/compasscloud/checkiscompasscloudexam": return machine?["CompassCloud"] ?? new JObject { ["IsCompassCloud"] = false };
                case "post api/compasscloud/markcompasscloudexamcomplete":
                case "post api/vmagent/examcomplete":
                    machine[c.Path.Split('/').Last()] = c.Json;
                    return machine;
                case "post api/vmagent/compassstate/logcompassstateonvm":
                    if (machine["States"] == null)
                        machine["States"] = new JArray();
                    ((JArray)machine["States"]).Add(c.Json);
                    return new { Count = machine["States"].Count() };
            }
            return null;
        }

        public static object Sak(Call c)
        {
            switch (c.Route)
            {
                case "post sak/saklogging/logmessages":
                    if (string.IsNullOrEmpty(c.Arg("LogMessage")))
                        throw new HttpError(400, "No LogMessage.");
                    c.Json["application"] = c.Query("application");
                    return new { Count = Program.Add("sak.logs", c.Json) };
                case "get sak/v1/featureflag":
                    var active = c.Query("isActive");
                    return Program.All("sak.featureFlags").Where(f => active == null || Program.Same(f["IsActive"], active));
            }
            return null;
        }
    }
}
