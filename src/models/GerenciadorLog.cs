/*
 * Log entry: the constructor stamps the current local time and appends the entry as JSON to the
 * log file straight away, so creating an instance is itself the logging action.
 */
using Newtonsoft.Json;
using GerenciadorImpressao.Controllers;

namespace GerenciadorImpressao.models
{
    public class GerenciadorLog
    {
		public string Origim { get; set; } = string.Empty;

		public string Data { get; set; } = string.Empty;

		public string Acao { get; set; } = string.Empty;

		public GerenciadorLog(string origim, string acao)
        {
            Origim = origim;
            Data = System.DateTime.Now.ToString();
            Acao = acao;
            GravarLogController.gravar(this);
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
