/*
 * Reads a user's login data from the Senhas table and records a release entry in Liberações. Both
 * run on the shared connection, synchronously, before a completed Task is returned.
 */
using Inside.Service.Produtos.Locados.Domain.Interfaces;
using Inside.Service.Produtos.Locados.Domain.Models;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace Inside.Service.Produtos.Locados.Infra.Repositories
{
    public class UsuarioRepository : IUsuarioRepository
    {
        private readonly SqlConnection _conexao;

        public UsuarioRepository(SqlConnection conn)
        {
            _conexao = conn;
        }

        /// <summary>
        /// Looks up the user by exact name; a null name is searched as an empty string. Without a
        /// matching row the model is returned as constructed.
        /// </summary>
        public Task<UsuarioModel> BuscarUsuario(string nome)
        {
            Console.WriteLine("Buscou usuario por nome");
            // Ativo is computed in SQL as 1 only when UsuárioInativo is 0, so any other value,
            // including NULL, makes the user inactive.
            var query = @"
                Select 
	                Usuário Nome, 
	                Senhasis Senha, 
	                UsuárioInativo,
	                CASE UsuárioInativo WHEN 0 THEN 1 ELSE 0 END Ativo 
                From Senhas
                Where Usuário = @nome
                ";

            using SqlCommand command = new SqlCommand(query, _conexao);
            command.Parameters.AddWithValue("@nome", nome ?? string.Empty);
            using DataTable resultado = new DataTable();

            UsuarioModel usuario = new();


            resultado.Load(command.ExecuteReader());

            if (resultado.Rows.Count > 0)
            {
                usuario.Nome = resultado.Rows[0]["Nome"]?.ToString() ?? String.Empty;
                // The stored password text is copied as is, with no transform applied here.
                usuario.Senha = resultado.Rows[0]["Senha"]?.ToString() ?? String.Empty;
                // The column comes back as an integer, so its text "1" means active.
                usuario.Ativo = (resultado.Rows[0]["Ativo"]?.ToString() ?? "0") == "1";

            }

            return Task.FromResult(usuario);
        }

        /// <summary>
        /// Writes one entry that is already approved: the same user is both requester and approver,
        /// level and Ok are fixed at 1, and both dates come from the server clock through
        /// GETDATE().
        /// </summary>
        public Task GravarLiberacaoUsuario(string usuario, string mensagem, int codUnidade)
        {
            var query = @"
                Insert Into Liberações(Usuário, Data, Mensagem, Nível, Ok, LiberadoPor, Unidade, DataLiberação)
                Values (@usuario, GETDATE(), @mensagem, 1, 1, @usuario, @codUnidade, GETDATE() ); 
                ";

            using SqlCommand command = new SqlCommand(query, _conexao);
            command.Parameters.AddWithValue("@usuario", usuario ?? string.Empty);
            command.Parameters.AddWithValue("@mensagem", mensagem ?? string.Empty);
            command.Parameters.AddWithValue("@codUnidade", codUnidade);

            command.ExecuteNonQuery();
            return Task.CompletedTask;
        }

    }
}
