// Stand-in for the GlmUnity chat client. The GLM service can't be reached from here: a request goes
// to the responder that the host sets (the model's part); with none set, it fails as a request would.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GlmUnity
{
    public class SendData
    {
        public string role;
        public string content;
        public List<GlmToolCall> tool_calls;

        public SendData() { }

        public SendData(string role, string content)
        {
            this.role = role;
            this.content = content;
        }
    }

    public class GlmToolCall
    {
        public string name;
        public Dictionary<string, string> arguments_dict = new Dictionary<string, string>();
    }

    public class GlmTool { }

    /// <summary>A function the model may call, with its properties (name to description) and the
    /// names it must fill.</summary>
    public class GlmFunctionTool : GlmTool
    {
        public string name, description;
        public Dictionary<string, string> properties = new Dictionary<string, string>();
        public List<string> required = new List<string>();

        public GlmFunctionTool(string name, string description)
        {
            this.name = name;
            this.description = description;
        }

        public void AddProperty(string name, string type, string description, bool required)
        {
            properties[name] = description;
            if (required) this.required.Add(name);
        }
    }

    public static class GlmHandler
    {
        /// <summary>The model's part, set by the host: history, temperature and tools in, the reply out.</summary>
        public static Func<List<SendData>, float, List<GlmTool>, SendData> Responder;

        public static Task<SendData> GenerateGlmResponse(List<SendData> history, float temperature, List<GlmTool> tools = null) =>
            Task.FromResult(Responder?.Invoke(history, temperature, tools) ?? new SendData("assistant", null));
    }
}
