/*
 * Main form for both the printer setup screen and the silent print path. Construction prepares the
 * install folder, removes an old origin folder and writes default settings when the settings file
 * or the origin-marker file is missing. A file argument that exists is stored for the Load
 * handler. On Load the saved settings are read from Dados.json; with a stored file the form stays
 * hidden, hands the file to the printer controller and exits, otherwise both combo boxes are
 * filled with installed printers and the window is shown. Applying the settings registers the file
 * extensions, records the program folder, saves the chosen printers and closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GerenciadorImpressao.models;
using Newtonsoft.Json;
using System.IO;
using GerenciadorImpressao.Controllers;
using System.Drawing.Printing;

namespace GerenciadorImpressao
{
	public partial class TelaInicial : Form
    {

		private string strNomeImpressora = "";
		/// <summary>
		/// Empty means setup mode; it holds a path only when the program was started with a file
		/// that exists, and Load switches to hidden print mode on it.
		/// </summary>
		private string? strNomeArquivoChamou = "";
		/// <summary>
		/// Settings read from Dados.json during Load; the test buttons take the printer names from
		/// here.
		/// </summary>
		private Dados? dados;
		private ArquivoController arquivoController = new ArquivoController();
		private PrinterController printerController = new PrinterController();
		private SistemaController sistemaController = new SistemaController();
		private InstalacaoAnterior instalacaoAnterior = new InstalacaoAnterior();
		private ImpressoraController impressoraController = new ImpressoraController();
		private RegistroController registroController = new RegistroController();
		private String? fileNameLocal;
		/// <summary>
		/// Set by the first Load: Mono raises Load again when ShowInTaskbar recreates the handle.
		/// </summary>
		private bool carregado = false;

		private GerenciadorLog log;
		/// <summary>
		/// The parameterless constructor runs first, while fileNameLocal is still null, so its
		/// setup and InitializeComponent always run before this body.
		/// </summary>
		public TelaInicial(string fileName) : this()
		{
			fileNameLocal = fileName;
			dados = new Dados();
			instalacaoAnterior.deletaInstalacaoAnterior(fileName);
			if (!Directory.Exists(arquivoController.pastaDeInstalacao()))
			{
				Directory.CreateDirectory(arquivoController.pastaDeInstalacao());
			}

			// Reset so that only the existence check below can switch the form into print mode.
			strNomeArquivoChamou = "";
			if (fileName == null)
			{
				// Without a file argument, missing settings are created with the values of
				// dadosVersaoAnterior.
				string dadosFilePath = $"{arquivoController.pastaDeInstalacao()}Dados.json";
				if (!File.Exists(dadosFilePath))
				{
					log = new GerenciadorLog("Dados Não existe Criando Dados ", dadosFilePath);
					if (!Directory.Exists(arquivoController.arquivoPastadeOrigim()) && arquivoController.arquivoPastadeOrigim() != "")
					{
						Directory.CreateDirectory(arquivoController.arquivoPastadeOrigim());
					}
					Dados dados = new Dados();
					dados.dadosVersaoAnterior();

				}
			}
			else
			{
				// A path that does not exist shows a message and returns with strNomeArquivoChamou
				// empty, so Load shows the setup window instead of printing, for example for a
				// path to a deleted file.
				if (!File.Exists(fileName))
				{
					String message = "Arquivo Inválido.";
					String caption = "MelmeRix";
					MessageBoxButtons buttons = MessageBoxButtons.OK;
					MessageBoxIcon icon = MessageBoxIcon.Information;
					MessageBox.Show(message, caption, buttons, icon);

					return;
				}
				strNomeArquivoChamou = fileName;
			}
		}

		/// <summary>
		/// Removes the folder recorded in DiretorioOriginal.txt when it differs from the current
		/// program folder, makes sure the install folder exists, and rewrites the settings when
		/// Dados.json or the marker file is missing.
		/// </summary>
		public TelaInicial()
		{
			if (fileNameLocal == null)
			{
				// Example: the marker holds C:\Old\ while the program runs from C:\New\, so
				// C:\Old\ and everything under it is deleted; a failure is only logged.
				if (arquivoController.arquivoPastadeOrigim() != arquivoController.pastaOrigim() && Directory.Exists(arquivoController.arquivoPastadeOrigim()))
				{
					try
					{
						Directory.Delete(arquivoController.arquivoPastadeOrigim(), true);
					}
					catch (Exception e)
					{
						log = new GerenciadorLog("TelaInicial()", e.Message);
					}
				}
				if (!Directory.Exists(arquivoController.pastaDeInstalacao()))
				{
					Directory.CreateDirectory(arquivoController.pastaDeInstalacao());
				}

				string filePath = $@"{arquivoController.pastaDeInstalacao()}\DiretorioOriginal.txt";

				if (!File.Exists($"{arquivoController.pastaDeInstalacao()}Dados.json") || !File.Exists(filePath))
				{
					// An empty result means there is no marker file, so there is no folder to
					// create.
					if (!Directory.Exists(arquivoController.arquivoPastadeOrigim()) && arquivoController.arquivoPastadeOrigim() != "")
					{
						Directory.CreateDirectory(arquivoController.arquivoPastadeOrigim());
					}
					Dados dados = new Dados();
					dados.dadosVersaoAnterior();
				}
				// Creates the controls; the combo boxes used later by Load and dadosDefault exist
				// only after this call.
				InitializeComponent();
			}
		}
		#region Funçoes do Formulario

		#region Formumario Funcoes
		/// <summary>
		///  carrega arquivo de configuração
		/// </summary>
		private async void TelaInicial_Carregar(Object sender, EventArgs e)
		{
			if (carregado)
			{
				return;
			}
			carregado = true;
			// The form is hidden before anything else, so the window does not appear while a file
			// is being printed; every exception is logged and swallowed.
			try
			{
				this.Text = "Gerenciador De Impressão- SytaTra Version: " + Application.ProductVersion;
				this.Opacity = 0;
				this.ShowInTaskbar = false;
				this.Visible = false;
				string filePath = $"{arquivoController.pastaDeInstalacao()}Dados.json";
				if (File.Exists(filePath))
				{
					var json = File.ReadAllText(filePath);
					dados = JsonConvert.DeserializeObject<Dados>(json);
					// An empty saved receipt printer is replaced in memory by the printers chosen
					// by PrinterController; the file is not rewritten here.
					if (dados.impressoraRecibo == "" || dados.impressoraRecibo == null)
					{
						dados.impressoraRecibo = printerController.Recibo();
						dados.impressoraEtiqueta = printerController.Etiqueta();
					}
				}

				// Print mode: the file and the loaded settings go to the printer controller; once it
				// has printed and deleted the file the application exits, and none of the setup
				// below runs.
				if (strNomeArquivoChamou != "")
				{
					this.Opacity = 0;
					this.ShowInTaskbar = false;
					this.Visible = false;
					await impressoraController.ImprimiDeletaArquivoAsync(strNomeArquivoChamou, this, dados);
					Application.Exit();
					return;
				}
				populaComboBoxes();
				instalacaoAnterior.carregaImpressoraAnteriorSelecionada(dados, this);

				// Shows the window when a printer is preselected outside print mode, or when
				// neither combo box has a selection; with no saved printers, for example, both
				// texts are empty and the setup screen appears.
				if (cboImpressora1.Text != "" || cboImpressora2.Text != "")
				{
					if (strNomeArquivoChamou == "")
					{
						// Form opacity is clamped to 1, so 100 means fully opaque.
						this.Opacity = 100;
						this.ShowInTaskbar = true;
						this.Visible = true;
					}
				}
				else
				{
					this.Opacity = 100;
					this.ShowInTaskbar = true;
					this.Visible = true;
				}
				instalacaoAnterior.deletaTodasInstalacoesAnteriores();
			}
			catch (Exception excecao)
			{
				log = new GerenciadorLog("TelaInicial()", excecao.Message);
			}
		}
		#endregion

		#region Funcoes do Formulario

		#region Popula Combo Boxes
		/// <summary>
		/// Adciona impressoras instaladas nos dois ComboBox
		/// </summary>
		private void populaComboBoxes()
		{
			// Fills both combo boxes with the same list of installed printers in system order and
			// logs each name, so any printer can be picked for either role.
			for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
			{
				String Nomeimpressora = PrinterSettings.InstalledPrinters[i];
				log = new GerenciadorLog("ImpressoraInstalada", Nomeimpressora);
				cboImpressora1.Items.Add(Nomeimpressora);
				cboImpressora2.Items.Add(Nomeimpressora);
			}
		}
		#endregion

		#region AplicaConfiguracoes
		/// <summary>
		/// Aplicar Configuração e fecha a aplicação
		/// </summary>
		private void AplicaConfiguracoes()
		{
			// The registry changes run first, so if they throw, no marker or settings file is
			// written and the user is told to run as administrator.
			try
			{
				registroController.AlterarRegistro(".sytatra");
				registroController.AlterarRegistro(".vst");
				// Records the current program folder so the next start can recognise and delete a
				// folder from an older location.
				arquivoController.criarArquivo($"{arquivoController.pastaDeInstalacao()}DiretorioOriginal.txt", arquivoController.pastaOrigim());
				Dados dados = new Dados();
				// Saves the printers selected in the combo boxes, with fixed paper sizes, to
				// Dados.json.
				dados.dadosDefault(this);
				instalacaoAnterior.deletaVersaoAnteriorGerenciador();
				String message = "Impressoras configuradas com Sucesso!, Inicie a aplicação novamente.";
				String caption = "MelmeRix";
				MessageBoxButtons buttons = MessageBoxButtons.OK;
				MessageBoxIcon icon = MessageBoxIcon.Information;
				MessageBox.Show(message, caption, buttons, icon);
				Application.Exit();
			}
			catch (Exception e)
			{
				log = new GerenciadorLog("TelaInicial()", e.Message);
				MessageBox.Show($"Erro no gravação do Registro, execute a aplicação em modo administrador: {e.Message}");
			}
		}
		#endregion

		#region GravaIni
		/// <summary>
		/// Fução para Gravar configuração inicial no registro
		/// </summary>
		/// <param name="inicio"></param>
		private void GravaIni(String inicio)
		{
			// Runs the same steps as AplicaConfiguracoes but shows no message and does not exit;
			// errors are only logged.
			try
			{
				registroController.AlterarRegistro(".sytatra");
				registroController.AlterarRegistro(".vst");
				arquivoController.criarArquivo($"{arquivoController.pastaDeInstalacao()}DiretorioOriginal.txt", arquivoController.pastaOrigim());
				Dados dados = new Dados();
				dados.dadosDefault(this);
				instalacaoAnterior.deletaVersaoAnteriorGerenciador();
			}
			catch (Exception e)
			{
				log = new GerenciadorLog("TelaInicial()", e.Message);
			}
		}

		#endregion

		#region button1_Click
		/// <summary>
		/// Button 1 click
		/// </summary>
		private void buttonAplicarConfiguracoes_Click(object sender, EventArgs e)
		{
			sistemaController.SolicitarPrivilégiosAdministrativos();
			// Both selections are required because dadosDefault stores the text of both combo
			// boxes.
			if (cboImpressora1.Text == "" || cboImpressora2.Text == "")
			{
				String message = "É preciso selecionar as duas impressoras para continuar.";
				String caption = "MelmeRix";
				MessageBoxButtons buttons = MessageBoxButtons.OK;
				MessageBoxIcon icon = MessageBoxIcon.Information;

				MessageBox.Show(message, caption, buttons, icon);
				return;
			}
			instalacaoAnterior.deletaInstalacaoAnterior(strNomeArquivoChamou);
			AplicaConfiguracoes();
		}
		#endregion

		#region buttonTesteRecibo_click

		/// <summary>
		/// Prints the sample receipt to the receipt printer saved in dados, not to the current
		/// combo selection, so a new choice must be applied before this button tests it.
		/// </summary>
		private void buttonTesteRecibo_click(object sender, EventArgs e)
		{
			string subpasta = $"{arquivoController.arquivoPastadeOrigim()}teste";
			String nomeArquivoTeste = $"{subpasta}\\recibo-exemplo.sytatra";

			if (!Directory.Exists(subpasta))
			{
				Directory.CreateDirectory(subpasta);
			}

			// Nothing happens, and nothing is logged, when the sample file is absent.
			if (File.Exists(nomeArquivoTeste))
			{
				strNomeImpressora = cboImpressora1.Text;
				impressoraController.imprimirReciboPartes(dados.impressoraRecibo, nomeArquivoTeste);
			}
		}

		#endregion

		#region ButtonTesteEtiqueta_Click

		private void ButtonTesteEtiqueta_Click(object sender, EventArgs e)
		{
			string subpasta = $"{arquivoController.arquivoPastadeOrigim()}teste";
			String nomeArquivoTeste = $"{subpasta}\\etiqueta-exemplo.sytatra";

			if (!Directory.Exists(subpasta))
			{
				Directory.CreateDirectory(subpasta);
			}

			if (File.Exists(nomeArquivoTeste))
			{
				// Sends the sample label to the saved label printer with a fixed paper size name.
				printerController.PrinterAsync(dados, nomeArquivoTeste, dados.impressoraEtiqueta, "Roll Paper 80 x 297 mm", nomeArquivoTeste, 1);
			}
		}
		#endregion

		#endregion
		#endregion
	}
}
