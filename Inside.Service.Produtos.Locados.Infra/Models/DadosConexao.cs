/*
 * Holds the server, database name, user and password that ConnectionFactory.ObterConexao reads to
 * build a connection string; the constructor just copies the four values.
 */
namespace Inside.Service.Produtos.Locados.Infra.Models
{
    public class DadosConexao
    {
        public DadosConexao(string servidor, string @base, string usuario, string senha)
        {
            Servidor = servidor;
            Base = @base;
            Usuario = usuario;
            Senha = senha;
        }

        public string Servidor { get; set; }
        public string Base { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
    }
}
