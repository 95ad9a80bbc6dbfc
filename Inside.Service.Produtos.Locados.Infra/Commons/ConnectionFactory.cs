/*
 * Builds SQL Server connection strings from server, database, user and password, and opens
 * connections with them. TentativaConexao only tests that a connection opens, while ObterConexao
 * hands the opened connection to the caller.
 */
using Inside.Service.Produtos.Locados.Infra.Models;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Inside.Service.Produtos.Locados.Infra.Commons
{
	public static class ConnectionFactory
	{
		/// <summary>
		/// Opens and then disposes a throwaway connection; any failure reaches the caller as an
		/// exception, so returning normally means the credentials worked.
		/// </summary>
		public static void TentativaConexao(string server, string banco, string user, string pass)
		{
			try
			{
				using SqlConnection conn = new SqlConnection(CriarStringConexao(server, banco, user, pass));
				conn.Open();

				if (conn.State != ConnectionState.Open)
				{
					throw new Exception("Não foi possível realizar a conexão com os dados informados, verifique e tente novamente");
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// The returned connection is left open and is not disposed here, so the caller owns it and
		/// must close it.
		/// </summary>
		public static SqlConnection ObterConexao(DadosConexao dadosConexao)
		{
			try
			{
				SqlConnection conn = new SqlConnection(CriarStringConexao(dadosConexao.Servidor, dadosConexao.Base, dadosConexao.Usuario, dadosConexao.Senha));
				conn.Open();

				if (conn.State != ConnectionState.Open)
				{
					throw new Exception("Não foi possível realizar a conexão com os dados informados, verifique e tente novamente");
				}

				return conn;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Uses SQL Server authentication with the given user and password rather than integrated
		/// security.
		/// </summary>
		public static string CriarStringConexao(string servidor, string banco, string usuario, string senha)
		{
			return new SqlConnectionStringBuilder
			{
				DataSource = servidor,
				InitialCatalog = banco,
				UserID = usuario,
				Password = senha,
				PersistSecurityInfo = true
			}.ToString();

		}

	}
}
