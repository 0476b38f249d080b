using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace bbtPublic
{
    /// <summary>
    /// 请求用的 json 对象：逐个添加键值，Value 为其 json 文本
    /// </summary>
    public class Json
    {
        private JObject _root = new JObject();

        public void Add(string key, string value)
        {
            _root[key] = value;
        }

        public string Value
        {
            get { return _root.ToString(Formatting.None); }
        }
    }
}
