/*
 * Receipts and print mode: a receipt is printed in parts, page by page, on the receipt printer;
 * a file given on the command line goes to the label printer when its name says "etiqueta", else
 * to the receipt printer, and is deleted once printed.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Threading.Tasks;
using GerenciadorImpressao.models;

namespace GerenciadorImpressao.Controllers
{
	public class ImpressoraController
	{
		private GerenciadorLog log;
		private PrinterController printerController = new PrinterController();
		private ArquivoController arquivoController = new ArquivoController();

		/// <summary>
		/// An error is logged, not thrown.
		/// </summary>
		public void imprimirReciboPartes(string impressora, string arquivo)
		{
			try
			{
				PrintDocument documento = new PrintDocument();
				documento.PrinterSettings.PrinterName = impressora;
				printerController.imprimirTexto(documento, arquivo, arquivo);
				log = new GerenciadorLog("imprimirReciboPartes", $"{impressora} {arquivo}");
			}
			catch (Exception e)
			{
				log = new GerenciadorLog("Um erro ocorreu, informar o Desenvolvimento:", e.Message);
			}
		}

		/// <summary>
		/// PrinterAsync completes before it returns, so the file is printed and deleted when this
		/// returns.
		/// </summary>
		public async Task ImprimiDeletaArquivoAsync(string arquivo, TelaInicial form, Dados dados)
		{
			if (Path.GetFileName(arquivo).Contains("etiqueta"))
			{
				await printerController.PrinterAsync(dados, arquivo, dados.impressoraEtiqueta, "Roll Paper 80 x 297 mm", arquivo, 1);
			}
			else
			{
				imprimirReciboPartes(dados.impressoraRecibo, arquivo);
			}
			arquivoController.excluirArquivo(arquivo);
			log = new GerenciadorLog("ImprimiDeletaArquivoAsync", arquivo);
		}
	}
}
