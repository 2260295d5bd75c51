/*
 * Each test runs the program's own code against the printer stand-in (stubs/impressoras.sh), with
 * a temporary install folder, working folder and registry, and reads what the queues printed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using GerenciadorImpressao;
using GerenciadorImpressao.models;
using Microsoft.Win32;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program's own forms and its built exe against a fresh temporary folder per test, which
/// serves as working folder and, through PASTA_DE_INSTALACAO, as install folder, where Dados.json,
/// DiretorioOriginal.txt and Log.json are then read back. Form tests go through abrir and
/// responderMensagens so message boxes are closed and recorded, and print-mode tests run the copied
/// exe under mono with executar. impresso then polls the queues' output files. The constructor
/// changes the process-wide current directory and environment and deletes the shared queue outputs,
/// which is why parallel test runs are disabled for the assembly.
/// </summary>
public class TesteGerenciador : IDisposable
{
	/// <summary>
	/// Output folder of the print queues; impresso reads "&lt;queue&gt;.out" from here, and the
	/// constructor clears both queues' files before each test.
	/// </summary>
	private static readonly string impressoras = Environment.GetEnvironmentVariable("IMPRESSORAS") ?? "/tmp/impressoras";
	/// <summary>
	/// Build folder of the tests, the source of the sample files under "teste" and of the exe and
	/// dll files that executar copies.
	/// </summary>
	private static readonly string programa = AppDomain.CurrentDomain.BaseDirectory;
	private readonly string pastaAplicada;
	/// <summary>
	/// xUnit creates a new instance for each test, so each test gets its own folder under the temp
	/// path.
	/// </summary>
	private readonly string pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
	private readonly string instalacao;
	private readonly List<string> mensagens = new List<string>();

	static TesteGerenciador()
	{
		// Set once, before any registry access, so the keys that AlterarRegistro creates go to a
		// fresh registry folder; child processes started by executar inherit it.
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
	}

	public TesteGerenciador()
	{
		// The trailing "/" matters because the helpers join names with +, as in instalacao +
		// "Dados.json".
		instalacao = Path.Combine(pasta, "instalacao") + "/";
		pastaAplicada = Path.Combine(pasta, "aplicada") + "/";
		Directory.CreateDirectory(instalacao);
		Directory.SetCurrentDirectory(pasta);
		Environment.SetEnvironmentVariable("PASTA_DE_INSTALACAO", instalacao);
		// Removes the previous test's jobs so impresso cannot match old text; File.Delete does not
		// throw when the file is absent.
		File.Delete(Path.Combine(impressoras, "recibo.out"));
		File.Delete(Path.Combine(impressoras, "etiqueta.out"));
	}

	public void Dispose()
	{
		// Leaves pasta before deleting it recursively, since the constructor made it the current
		// directory.
		Directory.SetCurrentDirectory(Path.GetTempPath());
		Directory.Delete(pasta, true);
	}

	/// <summary>
	/// Saves the printers as applied settings do: Dados.json, and the marker naming the folder
	/// where they were applied, which the start deletes unless the program runs from it.
	/// </summary>
	private void gravarDados(string recibo, string etiqueta, string pastaPrograma = null)
	{
		// PapelX and PepelY give the custom paper size PrinterAsync falls back to when the label
		// printer has no paper of the requested name.
		File.WriteAllText(instalacao + "Dados.json", JsonConvert.SerializeObject(new Dados { PapelX = "450", PepelY = "600", impressoraRecibo = recibo, impressoraEtiqueta = etiqueta }));
		File.WriteAllText(instalacao + "DiretorioOriginal.txt", pastaPrograma ?? pastaAplicada);
	}

	/// <summary>
	/// Opens the setup window with the saved printers, then puts the sample files in the folder
	/// where the settings were applied, as the installed program has them.
	/// </summary>
	private TelaInicial abrirComExemplos()
	{
		gravarDados("Recibo", "Etiqueta");
		TelaInicial form = abrir();
		Directory.CreateDirectory(pastaAplicada + "teste");
		foreach (string exemplo in Directory.GetFiles(Path.Combine(programa, "teste")))
		{
			File.Copy(exemplo, pastaAplicada + "teste/" + Path.GetFileName(exemplo));
		}
		return form;
	}

	private string lerInstalacao(string arquivo)
	{
		return File.ReadAllText(instalacao + arquivo);
	}

	/// <summary>
	/// Creates and shows the form as Program does, answering every message box on the way.
	/// </summary>
	private TelaInicial abrir(string arquivo = null)
	{
		TelaInicial form = null;
		// The form is built inside responderMensagens, so boxes shown by the constructor or by
		// Show are closed too.
		responderMensagens(() => { form = new TelaInicial(arquivo); form.Show(); });
		return form;
	}

	/// <summary>
	/// Runs the action while a timer closes every message box it shows and keeps its text, which
	/// Mono's message box form holds in msgbox_text.
	/// </summary>
	private void responderMensagens(Action acao)
	{
		// A Forms timer ticks only while messages are pumped; a modal message box runs its own
		// loop, so the ticks still fire while it blocks acao.
		var timer = new System.Windows.Forms.Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			// Every open form that is not a TelaInicial is taken as a message box; ToList copies
			// the list before Close changes OpenForms.
			foreach (Form aberto in Application.OpenForms.Cast<Form>().Where(f => !(f is TelaInicial)).ToList())
			{
				// Reads a private field by reflection; GetField returns null when the form lacks
				// it, and GetValue then throws, failing the test.
				mensagens.Add((string)aberto.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aberto));
				aberto.Close();
			}
		};
		timer.Start();
		acao();
		// Runs the messages still queued after acao before the timer is stopped.
		Application.DoEvents();
		timer.Stop();
	}

	/// <summary>
	/// Copies the built program into pastaPrograma and runs it there with the file, as the
	/// registered open command does; it must end by itself. Without a file it opens the setup
	/// window, and the caller ends it.
	/// </summary>
	private Process executar(string pastaPrograma, string arquivo)
	{
		Directory.CreateDirectory(pastaPrograma);
		// Only exe and dll files are copied, so the folder holds the program but not the sample
		// files.
		foreach (string binario in Directory.GetFiles(programa).Where(f => f.EndsWith(".exe") || f.EndsWith(".dll")))
		{
			File.Copy(binario, Path.Combine(pastaPrograma, Path.GetFileName(binario)), true);
		}
		Process processo = Process.Start(new ProcessStartInfo("mono", $"\"{pastaPrograma}/GerenciadorImpressao.exe\" {(arquivo == null ? "" : $"\"{arquivo}\"")}") { UseShellExecute = false });
		// With a file, waits up to 60 s and fails the test if the process has not ended; without
		// one, returns at once.
		Assert.True(arquivo == null || processo.WaitForExit(60000));
		return processo;
	}

	private static void emThreadPropria(Action acao)
	{
		Exception erro = null;
		// An exception in the thread is kept and rethrown on the caller with its original stack
		// trace, so a failed Assert still fails the test.
		Thread thread = new Thread(() => { try { acao(); } catch (Exception e) { erro = e; } });
		thread.Start();
		thread.Join();
		if (erro != null)
		{
			ExceptionDispatchInfo.Capture(erro).Throw();
		}
	}

	/// <summary>
	/// Text of the last job of the queue, waiting until it holds the expected text.
	/// </summary>
	private static string impresso(string fila, string esperado)
	{
		string saida = Path.Combine(impressoras, fila + ".out");
		string texto = "";
		// Polls up to 60 times at 500 ms, about 30 s, and converts the PostScript again each time
		// because the job may still be being written; on timeout it returns the last text so the
		// caller's Assert fails.
		for (int i = 0; i < 60 && !texto.Contains(esperado); i++)
		{
			Thread.Sleep(500);
			if (File.Exists(saida))
			{
				using (Process ps2ascii = Process.Start(new ProcessStartInfo("ps2ascii", saida) { UseShellExecute = false, RedirectStandardOutput = true }))
				{
					texto = ps2ascii.StandardOutput.ReadToEnd();
				}
			}
		}
		return texto;
	}

	[Fact]
	public void PrimeiraExecucaoGravaImpressoraPadraoEAbreConfiguracaoUmaVez()
	{
		TelaInicial form = abrir();

		// With no Dados.json, the default printer is saved for both receipts and labels.
		string padrao = new PrinterSettings().PrinterName;
		Dados dados = JsonConvert.DeserializeObject<Dados>(lerInstalacao("Dados.json"));
		Assert.Equal(new[] { padrao, padrao }, new[] { dados.impressoraRecibo, dados.impressoraEtiqueta });
		Assert.True(form.Visible);
		string[] instaladas = PrinterSettings.InstalledPrinters.Cast<string>().ToArray();
		Assert.Contains("Etiqueta", instaladas);
		Assert.Equal(instaladas, form.cboImpressora1.Items.Cast<string>());
		Assert.Equal(instaladas, form.cboImpressora2.Items.Cast<string>());
		// Splitting on the entry name gives one more piece than its count, e.g. 3 installed
		// printers give 4 pieces, so one entry is logged per printer.
		Assert.Equal(instaladas.Length, lerInstalacao("Log.json").Split(new[] { "\"ImpressoraInstalada\"" }, StringSplitOptions.None).Length - 1);
		form.Hide();
	}

	[Fact]
	public void TesteEtiquetaImprimeNaImpressoraDeEtiquetas()
	{
		TelaInicial form = abrirComExemplos();
		form.ButtonEtiqueta.PerformClick();

		Assert.Contains("ETIQUETA DE TESTE", impresso("etiqueta", "ETIQUETA DE TESTE"));
		// The quotes are escaped because the printer settings are serialized to JSON and stored as
		// a string inside Log.json.
		Assert.Contains("\\\"Nome\\\":\\\"Etiqueta\\\"", lerInstalacao("Log.json"));
		form.Hide();
	}

	[Fact]
	public void TesteReciboImprimeNaImpressoraDeRecibos()
	{
		TelaInicial form = abrirComExemplos();
		form.ButtonRecibo.PerformClick();

		Assert.Contains("RECIBO DE TESTE", impresso("recibo", "RECIBO DE TESTE"));
		form.Hide();
	}

	[Fact]
	public void ArquivoInexistenteMostraMensagemEAbreConfiguracao()
	{
		TelaInicial form = abrir(Path.Combine(pasta, "nao-existe.sytatra"));

		Assert.Equal(new[] { "Arquivo Inválido." }, mensagens);
		Assert.True(form.Visible);
		form.Hide();
	}

	[Fact]
	public void ModoImpressaoImprimeCadaArquivoNaSuaImpressoraEApaga()
	{
		string pastaPrograma = Path.Combine(pasta, "programa") + "/";
		gravarDados("Recibo", "Etiqueta", pastaPrograma);
		string recibo = Path.Combine(pasta, "pedido.sytatra");
		string etiqueta = Path.Combine(pasta, "etiqueta-pedido.sytatra");
		File.WriteAllLines(recibo, Enumerable.Range(1, 150).Select(i => $"item {i}"));
		File.WriteAllText(etiqueta, "CAIXA 42");

		executar(pastaPrograma, recibo);
		executar(pastaPrograma, etiqueta);

		string impressoRecibo = impresso("recibo", "item 150");
		// The "\r" keeps "item 10" to "item 150" from matching "item 1".
		Assert.Contains("item 1\r", impressoRecibo);
		Assert.Contains("item 150", impressoRecibo);
		Assert.True(File.ReadAllText(Path.Combine(impressoras, "recibo.out")).Split(new[] { "%%Page: " }, StringSplitOptions.None).Length > 2);
		Assert.Contains("CAIXA 42", impresso("etiqueta", "CAIXA 42"));
		// Print mode deletes each file once it is printed.
		Assert.False(File.Exists(recibo) || File.Exists(etiqueta));
	}

	[Fact]
	public void InstalacoesAnterioresComOProgramaSaoApagadas()
	{
		string programas = Path.Combine(pasta, "programas");
		string anterior = Path.Combine(programas, "v1");
		string outra = Path.Combine(programas, "outra");
		string nova = Path.Combine(programas, "v3");
		foreach (string p in new[] { anterior, outra, nova })
		{
			Directory.CreateDirectory(p);
		}
		File.WriteAllText(Path.Combine(anterior, "GerenciadorImpressao.exe"), "");
		File.WriteAllText(Path.Combine(outra, "outro.exe"), "");
		File.WriteAllText(Path.Combine(nova, "GerenciadorImpressao.exe"), "");
		string atual = Path.Combine(programas, "v2");
		gravarDados("Recibo", "Etiqueta", atual + "/");
		string pedido = Path.Combine(pasta, "pedido.sytatra");
		File.WriteAllText(pedido, "pedido");
		// These times put v1 and outra before v2, which executar creates now, and v3 after it.
		Directory.SetLastWriteTime(anterior, DateTime.Now.AddHours(-2));
		Directory.SetLastWriteTime(outra, DateTime.Now.AddHours(-1));
		Directory.SetLastWriteTime(nova, DateTime.Now.AddHours(1));

		// Started with a file, the program skips deleting earlier installations, so v1 is still
		// there.
		executar(atual, pedido);
		Assert.True(Directory.Exists(anterior));

		// Started without a file, the setup window runs the deletion; the log is polled for up to
		// 60 s, then the process is killed.
		Process configuracao = executar(atual, null);
		for (int i = 0; i < 120 && !lerInstalacao("Log.json").Contains("\"deletaInstalacaoAnterior\""); i++)
		{
			Thread.Sleep(500);
		}
		configuracao.Kill();

		Assert.False(Directory.Exists(anterior));
		// outra lacks the program's exe, v3 is newer and v2 is the program's own folder, so all
		// three are kept.
		Assert.True(Directory.Exists(outra) && Directory.Exists(nova) && Directory.Exists(atual));
		Assert.Contains($"\"deletaInstalacaoAnterior\",\"Data\":\"{DateTime.Now:d}", lerInstalacao("Log.json"));
	}

	[Fact]
	public void AplicarConfiguracaoExigeAsDuasImpressorasEAssociaAsExtensoes()
	{
		// Application.Exit ends the message loops of its thread, so the test has one of its own.
		emThreadPropria(() =>
		{
			TelaInicial form = abrir();
			form.cboImpressora1.SelectedItem = "Etiqueta";
			// Index -1 clears the label printer selection.
			form.cboImpressora2.SelectedIndex = -1;
			string dadosIniciais = lerInstalacao("Dados.json");
			responderMensagens(() => form.button1.PerformClick());

			Assert.Equal(new[] { "É preciso selecionar as duas impressoras para continuar." }, mensagens);
			// A refused apply leaves Dados.json unchanged and writes no marker.
			Assert.Equal(dadosIniciais, lerInstalacao("Dados.json"));
			Assert.False(File.Exists(instalacao + "DiretorioOriginal.txt"));

			form.cboImpressora2.SelectedItem = "Recibo";
			responderMensagens(() => form.button1.PerformClick());

			Assert.StartsWith("Impressoras configuradas com Sucesso!", mensagens.Last());
			foreach (string extensao in new[] { ".sytatra", ".vst" })
			{
				string tipo = (string)Registry.ClassesRoot.OpenSubKey(extensao).GetValue("");
				Assert.Equal($"\"{Application.ExecutablePath}\" \"%1\"", Registry.ClassesRoot.OpenSubKey(tipo + @"\shell\open\command").GetValue(""));
			}
			// The test host is the running application here, so its base directory is recorded as
			// the applied folder.
			Assert.Equal(AppDomain.CurrentDomain.BaseDirectory, lerInstalacao("DiretorioOriginal.txt"));
			Dados dados = JsonConvert.DeserializeObject<Dados>(lerInstalacao("Dados.json"));
			// cboImpressora1 holds the receipt printer and cboImpressora2 the label printer.
			Assert.Equal(new[] { "Etiqueta", "Recibo" }, new[] { dados.impressoraRecibo, dados.impressoraEtiqueta });
		});
	}

	[Fact]
	public void ImpressorasSalvasSaoSelecionadasSeInstaladas()
	{
		gravarDados("Etiqueta", "Recibo");
		TelaInicial form = abrir();
		Assert.Equal(new[] { "Etiqueta", "Recibo" }, new[] { form.cboImpressora1.Text, form.cboImpressora2.Text });
		form.Hide();

		gravarDados("Removida", "Outra Removida");
		form = abrir();
		// Saved printers that are not installed leave both boxes empty.
		Assert.Equal(new[] { "", "" }, new[] { form.cboImpressora1.Text, form.cboImpressora2.Text });
		form.Hide();
	}
}
