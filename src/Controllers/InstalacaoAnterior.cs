/*
 * Earlier installations: preselects the saved printers in the setup window and deletes sibling
 * folders of the program's folder, listed before it (older), that hold the program's exe. The
 * program's own folder, the install folder and newer folders are never deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GerenciadorImpressao.models;

namespace GerenciadorImpressao.Controllers
{
	public class InstalacaoAnterior
	{
		private GerenciadorLog log;
		private ArquivoController arquivoController = new ArquivoController();
		private string programa = Assembly.GetExecutingAssembly().Location;

		/// <summary>
		/// A saved printer that is not in the list leaves its box empty.
		/// </summary>
		public void carregaImpressoraAnteriorSelecionada(Dados dados, TelaInicial form)
		{
			if (form.cboImpressora1.Items.Contains(dados.impressoraRecibo))
			{
				form.cboImpressora1.SelectedItem = dados.impressoraRecibo;
			}
			if (form.cboImpressora2.Items.Contains(dados.impressoraEtiqueta))
			{
				form.cboImpressora2.SelectedItem = dados.impressoraEtiqueta;
			}
		}

		public void deletaTodasInstalacoesAnteriores()
		{
			foreach (string pasta in instalacoesAnteriores())
			{
				deletaInstalacao(pasta);
			}
		}

		/// <summary>
		/// Deletes only the folder listed just before the program's own.
		/// </summary>
		public void deletaVersaoAnteriorGerenciador()
		{
			List<string> anteriores = instalacoesAnteriores();
			if (anteriores.Count > 0)
			{
				deletaInstalacao(anteriores[anteriores.Count - 1]);
			}
		}

		/// <summary>
		/// With a file to print it does nothing, so printing stays quick.
		/// </summary>
		public void deletaInstalacaoAnterior(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				deletaVersaoAnteriorGerenciador();
			}
		}

		/// <summary>
		/// The sibling folders listed before the program's own, oldest first; none when the
		/// program's folder is not listed.
		/// </summary>
		private List<string> instalacoesAnteriores()
		{
			List<string> pastas = arquivoController.listaDeArquivosNaPastaDeInstalacao().Result;
			int propria = pastas.IndexOf(Path.GetDirectoryName(programa));
			return pastas.GetRange(0, Math.Max(propria, 0));
		}

		private void deletaInstalacao(string pasta)
		{
			try
			{
				string instalacao = Path.GetFullPath(arquivoController.pastaDeInstalacao()).TrimEnd(Path.DirectorySeparatorChar);
				if (pasta != instalacao && File.Exists(Path.Combine(pasta, Path.GetFileName(programa))))
				{
					Directory.Delete(pasta, true);
					log = new GerenciadorLog("deletaInstalacaoAnterior", pasta);
				}
			}
			catch (Exception e)
			{
				log = new GerenciadorLog("Um erro ocorreu, informar o Desenvolvimento:", e.Message);
			}
		}
	}
}
