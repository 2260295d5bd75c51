/*
 * Printers for receipts and labels: the system's default printer stands in for both when none is
 * saved. PrinterAsync prints a text file as a label on a named printer and paper, and
 * imprimirTexto, which draws the file's lines page by page, is shared with ImpressoraController.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GerenciadorImpressao.models;
using Newtonsoft.Json;

namespace GerenciadorImpressao.Controllers
{
	public class PrinterController
	{
		private GerenciadorLog log;

		public string Recibo()
		{
			return new PrinterSettings().PrinterName;
		}

		public string Etiqueta()
		{
			return new PrinterSettings().PrinterName;
		}

		/// <summary>
		/// Contains no await, so the job is handed to the printer before it returns. The paper is
		/// the printer's own of that name, else a custom one of dados.PapelX by dados.PepelY; an
		/// error is logged, not thrown.
		/// </summary>
		public async Task PrinterAsync(Dados dados, string arquivo, string impressora, string papel, string nomeDocumento, int copias)
		{
			try
			{
				PrintDocument documento = new PrintDocument();
				documento.PrinterSettings.PrinterName = impressora;
				documento.PrinterSettings.Copies = (short)copias;
				documento.DefaultPageSettings.PaperSize = documento.PrinterSettings.PaperSizes.Cast<PaperSize>().FirstOrDefault(p => p.PaperName == papel)
					?? new PaperSize(papel, int.Parse(dados.PapelX), int.Parse(dados.PepelY));
				imprimirTexto(documento, nomeDocumento, arquivo);
				log = new GerenciadorLog("PrinterAsync", $"{arquivo} {JsonConvert.SerializeObject(new PrinterInfo().ConvertPrinterSettingsToPrinterInfo(documento.PrinterSettings))}");
			}
			catch (Exception e)
			{
				log = new GerenciadorLog("Um erro ocorreu, informar o Desenvolvimento:", e.Message);
			}
		}

		/// <summary>
		/// Prints the file's lines, as many on each page as its margins hold and at least one.
		/// </summary>
		public void imprimirTexto(PrintDocument documento, string nomeDocumento, string arquivo)
		{
			string[] linhas = File.ReadAllLines(arquivo);
			int proxima = 0;
			documento.DocumentName = nomeDocumento;
			using (Font fonte = new Font(FontFamily.GenericMonospace, 8))
			{
				documento.PrintPage += (sender, e) =>
				{
					float altura = fonte.GetHeight(e.Graphics);
					int porPagina = Math.Max(1, (int)(e.MarginBounds.Height / altura));
					for (int i = 0; i < porPagina && proxima < linhas.Length; i++)
					{
						e.Graphics.DrawString(linhas[proxima++], fonte, Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Top + i * altura);
					}
					e.HasMorePages = proxima < linhas.Length;
				};
				documento.Print();
			}
		}
	}
}
