// Stand-in for the Android WebView's JavaScript engine: WebView.EvaluateJavaScriptAsync and Eval are
// answered by Jint, one engine (one page's globals) per WebView. As Android's evaluateJavascript does,
// the answer is the result as JSON, and "null" for undefined or an error.
using System;
using System.Threading.Tasks;
using Jint;
using Jint.Native;
using Jint.Native.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SYRINOR.Host
{
    public static class JavaScript
    {
        public static void Attach(WebView view)
        {
            var engine = new Engine(options => options.TimeoutInterval(TimeSpan.FromSeconds(10)).LimitRecursion(1000));
            view.EvaluateJavaScriptRequested += script => Task.FromResult(Evaluate(engine, script));
            ((IWebViewController)view).EvalRequested += (sender, e) => Evaluate(engine, e.Script);
        }

        public static string Evaluate(Engine engine, string script)
        {
            try
            {
                var value = engine.Evaluate(script);
                var json = new JsonSerializer(engine).Serialize(value);
                return json.IsUndefined() ? "null" : json.AsString();
            }
            catch (Exception)
            {
                return "null";
            }
        }
    }
}
