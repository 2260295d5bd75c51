/*
 * File helpers around the install folder (fixed, or PASTA_DE_INSTALACAO): they resolve the
 * install and program folders, read the original-folder marker, overwrite or append files and
 * list sibling folders of the program folder. Log writing goes through
 * criarArquivoOuAdicionaFInal, so the other methods can log through GerenciadorLog while that one
 * must not.
 */
using GerenciadorImpressao.models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace GerenciadorImpressao.Controllers
{
	public class ArquivoController
	{
		private GerenciadorLog log;
		public string pastaOrigim()
		{
			return System.AppDomain.CurrentDomain.BaseDirectory;
		}

		/// <summary>
		/// The environment variable PASTA_DE_INSTALACAO, a folder path ending in a separator,
		/// replaces the fixed Windows folder when it is set.
		/// </summary>
		public string pastaDeInstalacao()
		{
			return Environment.GetEnvironmentVariable("PASTA_DE_INSTALACAO") ?? "C:\\Sytatra - Gerenciador de impressao\\";
		}

		/// <summary>
		/// Returns the text of the marker file, which is the folder recorded when settings were
		/// last applied, or an empty string when the marker is missing; every call writes a log
		/// entry.
		/// </summary>
		public string arquivoPastadeOrigim()
		{
			string filePath = $@"{pastaDeInstalacao()}\DiretorioOriginal.txt";

			if (File.Exists(filePath))
			{
				log = new GerenciadorLog("arquivoPastadeOrigim()", File.ReadAllText(filePath));
				return File.ReadAllText(filePath);
			}

			log = new GerenciadorLog("arquivoPastadeOrigim()", " ");
			return "";
		}

		#region criarArquivo
		/// <summary>
		/// pass a string pass. 
		/// Make sure that string have file type.
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="conteudo"></param>
		public void criarArquivo(string filePath, string conteudo)
		{
			// An existing file is deleted and the method calls itself, which then takes the write
			// branch, so the new content replaces the file; that path logs excluirArquivo and then
			// criarArquivo twice.
			if (!File.Exists(filePath))
			{
				log = new GerenciadorLog("criarArquivo", filePath + " " + conteudo);
				File.WriteAllText(filePath, conteudo);
				Console.WriteLine("Arquivo criado e conteúdo escrito.");
			}
			else
			{
				log = new GerenciadorLog("excluirArquivo", filePath);
				excluirArquivo(filePath);
				criarArquivo(filePath, conteudo);
				log = new GerenciadorLog("criarArquivo", filePath + " " + conteudo);
			}


		}

		/// <summary>
		/// pass a string pass. 
		/// Make sure that string have file type.	
		/// </summary>
		/// <param name="filePath"></param>
		/// <param name="conteudo"></param>
		public void criarArquivoOuAdicionaFInal(string filePath, string conteudo)
		{
			// Never logs through GerenciadorLog, because logging calls this method and would
			// recurse; every exception, such as a missing folder in filePath, is swallowed.
			try
			{
				// Verifica se o arquivo existe, se não, cria o arquivo
				if (!File.Exists(filePath))
				{
					if (pastaDeInstalacao() != null && pastaDeInstalacao() != "")
					{
						// Creates the install folder, not the folder of filePath, which is enough
						// for the log file kept there.
						Directory.CreateDirectory(pastaDeInstalacao());
					}

					File.WriteAllText(filePath, conteudo);
					Console.WriteLine("Arquivo criado e conteúdo escrito.");
				}
				else
				{
					// Adiciona o texto ao arquivo
					File.AppendAllText(filePath, conteudo);
					Console.WriteLine("Conteúdo adicionado ao arquivo existente.");
				}
			}
			catch (Exception ex)
			{
			}
		}
		#endregion

		#region excluirArquivo		
		/// <summary>
		/// delete file:
		///  - use pathFile	
		///  - make sure that string have file type.
		/// </summary>
		/// <param name="filePath"></param>
		public void excluirArquivo(string filePath)
		{
			if (File.Exists(filePath))
			{
				File.Delete(filePath);
				Console.WriteLine("Arquivo deletado com sucesso.");
			}
			else
			{
				Console.WriteLine("O arquivo não existe.");
			}


		}
		#endregion

		#region listaDeArquivosNaPastaDeInstalacao

		/// <summary>
		/// Contains no await, so it completes synchronously. It returns the subfolders of the
		/// program folder's parent, oldest write time first, or an empty list on any error. For
		/// example, a program in ...\v2 yields v1 and v2 ordered by LastWriteTime.
		/// </summary>
		public async Task<List<string>> listaDeArquivosNaPastaDeInstalacao()
		{
			try
			{
				var filePathPai = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;
				var subdiretorios = Directory.GetDirectories(filePathPai)
					.Select(d => new DirectoryInfo(d))
					.OrderBy(d => d.LastWriteTime)
					.Select(d => d.FullName)
					.ToList();

				foreach (var diretorio in subdiretorios)
				{
					log = new GerenciadorLog("listaDeArquivosNaPastaDeInstalacao", diretorio);
				}
				return subdiretorios;
				

			}
			catch (Exception e)
			{
				log = new GerenciadorLog("Um erro ocorreu, informar o Desenvolvimento:", e.Message);
				return new List<string>();
			}
		}
		#endregion

	}
}
