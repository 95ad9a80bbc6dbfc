/*
 * Reads clients and units from the database over the connection passed in. BuscarCliente searches
 * an in-memory list that BuscarTodosClientes loads, and that list is kept until a different unit
 * is requested. Every method runs its query synchronously and returns an already completed Task,
 * so the connection must be open before any call.
 */
using Inside.Service.Produtos.Locados.Domain.Interfaces;
using Inside.Service.Produtos.Locados.Domain.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace Inside.Service.Produtos.Locados.Infra.Repositories
{
    public class ClienteRepository : IClienteRepository
    {
        private SqlConnection _conexao;
        /// <summary>
        /// Client list cached for the unit held in _unidade; it has no time limit and is replaced
        /// only when another unit is searched.
        /// </summary>
        private IEnumerable<ClienteModel> _clientes;
        private int _unidade;

        public ClienteRepository(SqlConnection conn)
        {
            _conexao = conn;
        }
        public async Task<IEnumerable<ClienteModel>> BuscarCliente(string textSearch, int unidade)
        {

            // The first call always loads; later calls reuse the list while the unit matches, so
            // clients added later in the same unit are not seen by this instance.
            if (_clientes == null || unidade != _unidade)
            {
                _clientes = await BuscarTodosClientes(unidade);
                _unidade = unidade;
            }


            // Ordinal substring match on the code's text or on the name: "12" finds codes 12 and
            // 312, an empty search returns every cached client, and textSearch must not be null.
            return _clientes.Where(c => c.CodCliente.ToString().Contains(textSearch) || c.Nome.Contains(textSearch));
        }

        public Task<ClienteModel> BuscarClientePorCodigo(int unidade, int codCliente)
        {
            Console.WriteLine("Buscou cliente por codigo");

            // ISNULL maps a NULL Unidade to 0, so asking for unit 0 also finds clients that have
            // no unit.
            var query = @"
                Select  
                    CodCliente,
                    Nome
                From 
                    Clientes
                Where 
                    CodCliente = @codCliente 
                    And ISNULL(Unidade, 0) In (@unidade)";

            using SqlCommand command = new SqlCommand(query, _conexao);
            command.Parameters.AddWithValue("@codCliente", codCliente);
            command.Parameters.AddWithValue("@unidade", unidade);
            using DataTable resultado = new DataTable();

            ClienteModel cliente = new ClienteModel();


            resultado.Load(command.ExecuteReader());

            // With no matching row the returned ClienteModel stays as constructed, so callers must
            // check its fields rather than expect null.
            if (resultado.Rows.Count > 0)
            {
                cliente.CodCliente = int.Parse(resultado.Rows[0]["CodCliente"]?.ToString() ?? "0");
                cliente.Nome = resultado.Rows[0]["Nome"]?.ToString() ?? string.Empty;
            }

            return Task.FromResult(cliente);
        }


        public Task<IEnumerable<ClienteModel>> BuscarTodosClientes(int unidade)
        {
            // Plain equality here, so unlike BuscarClientePorCodigo, rows with a NULL Unidade are
            // never returned, even for unit 0.
            string query = "Select CodCliente, Nome From Clientes Where Unidade = @unidade";

            List<ClienteModel> clientes = new();
            using SqlCommand command = new SqlCommand(query, _conexao);
            command.Parameters.AddWithValue("@unidade", unidade);
            using DataTable resultado = new DataTable();

            resultado.Load(command.ExecuteReader());

            if (resultado.Rows.Count > 0)
            {
                foreach (DataRow row in resultado.Rows)
                {
                    ClienteModel cliente = new()
                    {
                        CodCliente = int.Parse(row["CodCliente"]?.ToString() ?? "0"),
                        Nome = row["Nome"].ToString(),
                    };

                    clientes.Add(cliente);
                }
            }

            return Task.FromResult(clientes.AsEnumerable());
        }

        public Task<IEnumerable<UnidadeModel>> BuscarUnidades()
        {
            // The description is built in SQL from the result of dbo.fn_zeros (called with width
            // 4) in square brackets, then a space, then the unit name.
            string query = "Select CodUnidade, '[' +dbo.fn_zeros(CAST(CodUnidade AS NUMERIC), 4) + '] ' + Unidade Unidade From Unidades";

            List<UnidadeModel> unidades = new();

            using SqlCommand command = new SqlCommand(query, _conexao);
            using DataTable resultado = new DataTable();

            resultado.Load(command.ExecuteReader());

            if (resultado.Rows.Count > 0)
            {
                foreach (DataRow row in resultado.Rows)
                {
                    UnidadeModel unidade = new()
                    {
                        CodUnidade = int.Parse(row["CodUnidade"]?.ToString() ?? "0"),
                        Descricao = row["Unidade"].ToString(),
                    };

                    unidades.Add(unidade);
                }
            }

            return Task.FromResult(unidades.AsEnumerable());
        }
    }
}
