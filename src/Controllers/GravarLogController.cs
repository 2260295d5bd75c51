/*
 * Appends each entry to Log.json as its JSON object followed by a comma, so the file holds a run
 * of comma-separated objects rather than one JSON array; failures are swallowed so logging never
 * breaks the caller.
 */
using System;
using GerenciadorImpressao.models;

namespace GerenciadorImpressao.Controllers
{
    public static class GravarLogController
    {
        public static void gravar(GerenciadorLog log)
        {

            try
            {
                ArquivoController arquivoController = new ArquivoController();
                var logJson = log.ToJson();
                arquivoController.criarArquivoOuAdicionaFInal($"{arquivoController.pastaDeInstalacao()}Log.json", $"{logJson},");
            }
            catch (Exception e)
            { }
        }
    }
}
