#!/usr/bin/env python3
# Stand-in for Microsoft SQL Server, for running and testing the program here: no SQL Server can be had on
# these machines. It speaks the part of TDS 7.4 that Mono's System.Data.SqlClient uses (PRELOGIN without
# encryption, LOGIN7, SQLBatch, RPC sp_executesql) and hands each statement on to SQLite, rewriting only the
# T-SQL that SQLite lacks. Python 3 standard library only.
#
#   python3 stubs/sqlserver.py PORTA ARQUIVO_SQLITE USUARIO SENHA [SCRIPT_DADOS]
#
# A new data file gets the schema (Inside.Service.Produtos.Locados.Infra/Scripts/schema.sql), then the data script.
import datetime
import os
import re
import socketserver
import sqlite3
import struct
import sys

SCHEMA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "Inside.Service.Produtos.Locados.Infra", "Scripts", "schema.sql")
TAMANHO_PACOTE = 4096
COLACAO = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS
DATA_BASE = datetime.datetime(1900, 1, 1)


# ---- T-SQL to SQLite -------------------------------------------------------------------------------------

def traduzir(sql):
    """Rewrites what SQLite lacks: Top n, ISNULL(, GETDATE(), dbo., + joining strings, Delete without From, IDENTITY(1,1)."""
    partes = re.split(r"('(?:[^']|'')*')", sql)  # odd parts are string literals, left as they are
    profundidade, limite = 0, None
    for i in range(0, len(partes), 2):
        parte = partes[i]
        if i > 0:
            parte = re.sub(r"^\s*\+", " ||", parte)
        if i + 1 < len(partes):
            parte = re.sub(r"\+\s*$", "|| ", parte)
        parte = re.sub(r"\bISNULL\s*\(", "IFNULL(", parte, flags=re.I)
        parte = re.sub(r"\bGETDATE\s*\(\s*\)", "datetime('now', 'localtime')", parte, flags=re.I)
        parte = re.sub(r"\bdbo\.", "", parte, flags=re.I)
        parte = re.sub(r"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", parte, flags=re.I)
        if i == 0:
            parte = re.sub(r"^(\s*)Delete\s+(?!From\b)", r"\1DELETE FROM ", parte, flags=re.I)
        texto, inicio = "", 0
        for m in re.finditer(r"\bTop\s+(\d+)\s+", parte, flags=re.I):
            antes = parte[inicio:m.start()]
            profundidade += antes.count("(") - antes.count(")")
            if profundidade == 0:  # in a subquery SQLite takes the first row by itself
                limite = m.group(1)
            texto, inicio = texto + antes, m.end()
        resto = parte[inicio:]
        profundidade += resto.count("(") - resto.count(")")
        partes[i] = texto + resto
    sql = "".join(partes)
    if limite:
        sql = sql.rstrip().rstrip(";") + " LIMIT " + limite
    return sql


def abrir_base(arquivo):
    con = sqlite3.connect(arquivo, detect_types=sqlite3.PARSE_DECLTYPES, isolation_level=None, check_same_thread=False, timeout=10)
    con.create_function("fn_zeros", 2, lambda numero, tamanho: str(int(numero)).zfill(int(tamanho)))
    return con


def executar_script(con, caminho):
    with open(caminho, encoding="utf-8-sig") as f:
        for lote in re.split(r"^\s*GO\s*$", f.read(), flags=re.M | re.I):
            if not re.search(r"\bCREATE\s+FUNCTION\b", lote, flags=re.I):  # the stand-in does fn_zeros itself
                con.executescript(traduzir(lote))


def para_data(texto):
    try:
        return datetime.datetime.fromisoformat(texto.decode())
    except ValueError:
        return texto.decode()


sqlite3.register_converter("DATETIME", para_data)


# ---- TDS tokens ------------------------------------------------------------------------------------------

def b_varchar(texto):
    dados = texto.encode("utf-16-le")
    return bytes([len(dados) // 2]) + dados


def us_varchar(texto):
    dados = texto.encode("utf-16-le")
    return struct.pack("<H", len(dados) // 2) + dados


def token(tipo, corpo):
    return bytes([tipo]) + struct.pack("<H", len(corpo)) + corpo


def envchange(tipo, novo, antigo):
    return token(0xE3, bytes([tipo]) + novo + antigo)


def done(status=0, comando=0, linhas=0, tipo=0xFD):
    return bytes([tipo]) + struct.pack("<HHQ", status, comando, linhas)


def erro(numero, mensagem, classe=16):
    return token(0xAA, struct.pack("<iBB", numero, 1, classe) + us_varchar(mensagem) + b_varchar("sqlserver.py") + b_varchar("") + struct.pack("<i", 1))


def tipo_coluna(valores):
    tipos = {type(v) for v in valores if v is not None}
    if tipos <= {int, bool} and tipos:
        return "int"
    if tipos <= {int, bool, float} and tipos:
        return "float"
    if tipos == {datetime.datetime}:
        return "data"
    return "texto"


INFO_TIPO = {"int": b"\x26\x08", "float": b"\x6D\x08", "data": b"\x6F\x08", "texto": b"\xE7\x40\x1F" + COLACAO}


def valor_coluna(tipo, v):
    if v is None:
        return b"\xff\xff" if tipo == "texto" else b"\x00"
    if tipo == "int":
        return b"\x08" + struct.pack("<q", int(v))
    if tipo == "float":
        return b"\x08" + struct.pack("<d", float(v))
    if tipo == "data":
        dias = (v - DATA_BASE).days
        return b"\x08" + struct.pack("<iI", dias, round((v - DATA_BASE - datetime.timedelta(days=dias)).total_seconds() * 300))
    dados = str(v).encode("utf-16-le")
    return struct.pack("<H", len(dados)) + dados


def resultado(cursor, final):
    if cursor.description is None:
        return final(0x10, 0xC3, max(cursor.rowcount, 0))
    linhas = cursor.fetchall()
    tipos = [tipo_coluna([linha[i] for linha in linhas]) for i in range(len(cursor.description))]
    saida = b"\x81" + struct.pack("<H", len(tipos))
    for tipo, coluna in zip(tipos, cursor.description):
        saida += struct.pack("<IH", 0, 1) + INFO_TIPO[tipo] + b_varchar(coluna[0])
    for linha in linhas:
        saida += b"\xD1" + b"".join(valor_coluna(t, v) for t, v in zip(tipos, linha))
    return saida + final(0x10, 0xC1, len(linhas))


# ---- RPC parameters --------------------------------------------------------------------------------------

def ler_valor(d, p):
    """Reads one TYPE_INFO and its value, as SqlCommand sends int, string, decimal, DateTime and bool."""
    tipo = d[p]
    if tipo in (0x26, 0x68, 0x6D, 0x6F):  # INTN, BITN, FLTN, DATETIMN
        n = d[p + 2]
        bruto, p = d[p + 3:p + 3 + n], p + 3 + n
        if n == 0:
            return None, p
        if tipo == 0x6D:
            return struct.unpack("<d" if n == 8 else "<f", bruto)[0], p
        if tipo == 0x6F:
            dias, tiques = struct.unpack("<iI", bruto)
            return (DATA_BASE + datetime.timedelta(days=dias, seconds=tiques / 300)).isoformat(" ", "milliseconds"), p
        return int.from_bytes(bruto, "little", signed=True), p
    if tipo in (0x6A, 0x6C):  # DECIMALN, NUMERICN
        escala, n = d[p + 3], d[p + 4]
        p += 5
        if n == 0:
            return None, p
        numero = int.from_bytes(d[p + 1:p + n], "little") * (1 if d[p] else -1)
        return (numero if escala == 0 else numero / 10 ** escala), p + n
    if tipo in (0xE7, 0xA7, 0xEF, 0xAF):  # NVARCHAR, VARCHAR, NCHAR, CHAR
        tamanho = struct.unpack_from("<H", d, p + 1)[0]
        p += 8
        codificacao = "utf-16-le" if tipo in (0xE7, 0xEF) else "cp1252"
        if tamanho != 0xFFFF:
            n = struct.unpack_from("<H", d, p)[0]
            return (None if n == 0xFFFF else d[p + 2:p + 2 + n].decode(codificacao)), p + 2 + n
        total, p, dados = struct.unpack_from("<Q", d, p)[0], p + 8, b""
        if total == 0xFFFFFFFFFFFFFFFF:
            return None, p
        while True:
            n = struct.unpack_from("<I", d, p)[0]
            dados, p = dados + d[p + 4:p + 4 + n], p + 4 + n
            if n == 0:
                return dados.decode(codificacao), p
    raise ValueError("tipo TDS 0x%02X não suportado" % tipo)


def ler_rpc(d):
    p = struct.unpack_from("<I", d)[0]  # ALL_HEADERS
    if struct.unpack_from("<H", d, p)[0] == 0xFFFF:
        p += 4
    else:
        p += 2 + 2 * struct.unpack_from("<H", d, p)[0]
    p += 2  # option flags
    parametros = []
    while p < len(d):
        nome = d[p + 1:p + 1 + 2 * d[p]].decode("utf-16-le")
        valor, p = ler_valor(d, p + 2 + 2 * d[p])
        parametros.append((nome, valor))
    return parametros[0][1], {nome.lstrip("@"): valor for nome, valor in parametros[2:]}


# ---- Connection ------------------------------------------------------------------------------------------

class Conexao(socketserver.BaseRequestHandler):
    def receber(self):
        tipo, dados = None, b""
        while True:
            cabecalho = self.ler_exato(8)
            if cabecalho is None:
                return None, None
            tipo = cabecalho[0]
            dados += self.ler_exato(struct.unpack(">H", cabecalho[2:4])[0] - 8) or b""
            if cabecalho[1] & 0x01:
                return tipo, dados

    def ler_exato(self, n):
        dados = b""
        while len(dados) < n:
            parte = self.request.recv(n - len(dados))
            if not parte:
                return None
            dados += parte
        return dados

    def enviar(self, dados):
        passo = TAMANHO_PACOTE - 8
        for numero, inicio in enumerate(range(0, max(len(dados), 1), passo)):
            parte = dados[inicio:inicio + passo]
            fim = 0x01 if inicio + passo >= len(dados) else 0x00
            self.request.sendall(struct.pack(">BBHHBB", 0x04, fim, len(parte) + 8, 0x34, (numero + 1) % 256, 0) + parte)

    def handle(self):
        con = abrir_base(self.server.arquivo)
        try:
            while True:
                tipo, dados = self.receber()
                if tipo is None:
                    return
                if tipo == 0x12:
                    self.enviar(self.prelogin())
                elif tipo == 0x10:
                    resposta, aceito = self.login(dados)
                    self.enviar(resposta)
                    if not aceito:
                        return
                elif tipo == 0x01:
                    self.enviar(self.executar(con, dados[struct.unpack_from("<I", dados)[0]:].decode("utf-16-le"), {}, False))
                elif tipo == 0x03:
                    self.enviar(self.executar(con, *ler_rpc(dados), True))
                else:  # attention and anything else: just acknowledged
                    self.enviar(done(0x20 if tipo == 0x06 else 0))
        finally:
            con.close()

    @staticmethod
    def prelogin():
        opcoes = [(0, bytes([15, 0, 0x07, 0xD0, 0, 0])), (1, b"\x02"), (2, b"\x00"), (3, b""), (4, b"\x00")]
        cabecalho, corpo = b"", b""
        for opcao, valor in opcoes:
            cabecalho += struct.pack(">BHH", opcao, 5 * len(opcoes) + 1 + len(corpo), len(valor))
            corpo += valor
        return cabecalho + b"\xff" + corpo

    def login(self, d):
        def campo(posicao):
            inicio, n = struct.unpack_from("<HH", d, posicao)
            return d[inicio:inicio + 2 * n]

        usuario = campo(40).decode("utf-16-le")
        senha = bytes((((b ^ 0xA5) & 0x0F) << 4) | ((b ^ 0xA5) >> 4) for b in campo(44)).decode("utf-16-le")
        if (usuario, senha) != (self.server.usuario, self.server.senha):
            return erro(18456, "Login failed for user '%s'." % usuario, 14) + done(0x02), False
        base = campo(68).decode("utf-16-le") or "master"
        ack = token(0xAD, b"\x01" + bytes([0x74, 0, 0, 0x04]) + b_varchar("sqlserver.py") + bytes([15, 0, 0x07, 0xD0]))
        tamanho = str(TAMANHO_PACOTE)
        return (envchange(1, b_varchar(base), b_varchar("master")) + envchange(7, bytes([len(COLACAO)]) + COLACAO, b"\x00")
                + ack + envchange(4, b_varchar(tamanho), b_varchar(tamanho)) + done()), True

    @staticmethod
    def executar(con, sql, parametros, rpc):
        """A batch ends in DONE; an RPC, as SQL Server ends sp_executesql, in DONEINPROC, RETURNSTATUS and DONEPROC."""
        def final(status, comando, linhas):
            if not rpc:
                return done(status, comando, linhas)
            return done(status | 0x01, comando, linhas, 0xFF) + b"\x79" + struct.pack("<i", 0) + done(0, 0xE0, 0, 0xFE)
        try:
            return resultado(con.execute(traduzir(sql), parametros), final)
        except (sqlite3.Error, ValueError) as ex:
            return erro(50000, str(ex)) + done(0x02, 0, 0, 0xFE if rpc else 0xFD)


class Servidor(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    porta, arquivo, usuario, senha = sys.argv[1:5]
    nova = not os.path.exists(arquivo)
    con = abrir_base(arquivo)
    if nova:
        executar_script(con, SCHEMA)
        if len(sys.argv) > 5:
            executar_script(con, sys.argv[5])
    con.close()
    servidor = Servidor(("127.0.0.1", int(porta)), Conexao)
    servidor.arquivo, servidor.usuario, servidor.senha = arquivo, usuario, senha
    servidor.serve_forever()


if __name__ == "__main__":
    main()
