/*
 * Printer and paper settings serialised to Dados.json in the install folder; both methods set
 * fixed paper and receipt sizes plus printer names, then overwrite the file.
 */
using System;
using System.Windows.Forms;
using GerenciadorImpressao.Controllers;
using Newtonsoft.Json;

namespace GerenciadorImpressao.models
{
	public class Dados
	{
		public String PapelX;
		public String PepelY;
		public String ReciboX;
		public String ReciboY;
		public String impressoraRecibo;
		public String impressoraEtiqueta;
		/// <summary>
		/// Takes the printer names from the form's combo boxes, so it must run after
		/// InitializeComponent; an empty selection is saved as an empty string.
		/// </summary>
		public void dadosDefault(TelaInicial form1)
		{
			ArquivoController arquivoController = new ArquivoController();
			PapelX = "600";
			PepelY = "400";
			impressoraEtiqueta = form1.cboImpressora2.Text;
			impressoraRecibo = form1.cboImpressora1.Text;
			ReciboY = "4000";
			ReciboX = "800";
			var dados = JsonConvert.SerializeObject(this);
			arquivoController.criarArquivo($"{arquivoController.pastaDeInstalacao()}Dados.json", dados);
		}

		/// <summary>
		/// Uses 450 by 600 for the label paper instead of 600 by 400, and asks PrinterController
		/// for both printer names.
		/// </summary>
		public void dadosVersaoAnterior()
		{
			ArquivoController arquivoController = new ArquivoController();
			PrinterController printerController = new PrinterController();
			PapelX = "450";
			PepelY = "600";
			ReciboX = "800";
			ReciboY = "4000";
			impressoraRecibo = printerController.Recibo();
			impressoraEtiqueta = printerController.Etiqueta();
			var dados = JsonConvert.SerializeObject(this);
			arquivoController.criarArquivo($"{arquivoController.pastaDeInstalacao()}Dados.json", dados);
		}
	}
}
