/*
 * Wraps one SQL connection and shares it among the client, product and user repositories, so all
 * three run their commands on that same connection.
 */
using Inside.Service.Produtos.Locados.Infra.Repositories;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Inside.Service.Produtos.Locados.Infra.Contexts
{
    public class ServiceContext
    {
        private readonly SqlConnection _connection;
        public ClienteRepository Clientes { get; set; }
        public ProdutoRepository Produtos { get; set; }
        public UsuarioRepository Usuarios { get; set; }

        public ServiceContext(SqlConnection conn)
        {
            // A null connection is rejected with ArgumentException here rather than failing later
            // inside a repository.
            if (conn == null) throw new ArgumentException("conn");

            _connection = conn;
            Clientes = new ClienteRepository(_connection);
            Produtos = new ProdutoRepository(_connection);
            Usuarios = new UsuarioRepository(_connection);
        }

        public bool IsConectado()
        {
            return _connection.State == ConnectionState.Open;
        }

        /// <summary>
        /// Returns the same shared instance, not a new connection.
        /// </summary>
        public SqlConnection ObterConexao()
        {
            return _connection;
        }

    }
}
