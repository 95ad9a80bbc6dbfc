#!/usr/bin/env bash
# Starts the program as its users run it: builds it, starts the SQL Server stand-in (stubs/) with the sample
# data unless one already listens on port 14330, then runs the program under Mono.
set -e
cd "$(dirname "$0")"
dotnet build -v q Inside.Service.Produtos.Locados.Presentation/Inside.Service.Produtos.Locados.Presentation.csproj
if ! (echo > /dev/tcp/127.0.0.1/14330) 2>/dev/null; then
  python3 stubs/sqlserver.py 14330 /tmp/locados.db sa 'Locados@2024' stubs/exemplo.sql &
  for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/14330) 2>/dev/null && break; sleep 0.2; done
fi
LANG=pt_BR.UTF-8 exec mono Inside.Service.Produtos.Locados.Presentation/bin/Debug/net48/Inside.Service.Produtos.Locados.Presentation.exe
