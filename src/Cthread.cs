using System;
using System.Collections.Generic;
using System.Linq;
using HalconDotNet;

namespace ZenviNo
{
    /// <summary>A job: its image, its tools in order and their outputs.</summary>
    [Serializable]
    public class Cthread
    {
        public string jobName;

        public List<ToolBase> tools = new List<ToolBase>();

        /// <summary>The outputs by link: the job's image under 图像, each tool's under "ModuleName.name".</summary>
        public Dictionary<string, object> OutPutParams = new Dictionary<string, object>();

        public Dictionary<string, List<CommonResult>> ResultsDic = new Dictionary<string, List<CommonResult>>();

        public static Cthread FindJobByName(string name) => Solution.Jobs.FirstOrDefault(j => j.jobName == name);

        /// <summary>The link of the job's first image output.</summary>
        public string GetoneImage() => Machine.TranslationStr(OutPutParams.First(p => p.Value is HImage).Key);

        public object GetOutPutParamByName(string link, DataType type)
            => OutPutParams.Where(p => Machine.TranslationStr(p.Key) == Machine.TranslationStr(link)).Select(p => p.Value).FirstOrDefault();

        public void Run()
        {
            Solution.starfrom = true;
            foreach (ToolBase tool in tools)
                tool.ExeModule();
            Solution.starfrom = false;
        }
    }

    public static class Solution
    {
        /// <summary>True while a job runs from the main window.</summary>
        public static bool starfrom;

        public static List<Cthread> Jobs = new List<Cthread>();
    }
}
