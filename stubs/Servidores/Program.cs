// Starts the stand-ins of stubs/ (see README): the SQL Server stand-in on 127.0.0.1:1433 over
// the local PostgreSQL, the licence server on 127.0.0.1:5081
// and the export receiver on 127.0.0.1:5082. Arguments CATALOGO=arquivo.sql load T-SQL scripts into that database,
// once.
using Npgsql;

static class Program
{
    const string conexaoPg = "Host=127.0.0.1;Port=5432;Username=tortador;Password=tortador;Database=tortador;Include Error Detail=true";

    // What T-SQL has and PostgreSQL lacks: text + text, datetime + days, bit compared with
    // numbers, and the date and text functions the program calls.
    const string compatibilidade = @"
create or replace function tsql_concat(a text, b text) returns text language sql immutable as 'select a || b';
create or replace function tsql_maisdias(a timestamp, b integer) returns timestamp language sql immutable as 'select a + b * interval ''1 day''';
create or replace function tsql_menosdias(a timestamp, b integer) returns timestamp language sql immutable as 'select a - b * interval ''1 day''';
create or replace function tsql_bitigual(a boolean, b integer) returns boolean language sql immutable as 'select a = (b <> 0)';
create or replace function tsql_bitdiferente(a boolean, b integer) returns boolean language sql immutable as 'select a <> (b <> 0)';
do $$ begin
  if not exists (select 1 from pg_operator where oprname = '+' and oprleft = 'text'::regtype and oprright = 'text'::regtype) then
    create operator + (leftarg = text, rightarg = text, function = tsql_concat);
    create operator + (leftarg = timestamp, rightarg = integer, function = tsql_maisdias);
    create operator - (leftarg = timestamp, rightarg = integer, function = tsql_menosdias);
    create operator = (leftarg = boolean, rightarg = integer, function = tsql_bitigual);
    create operator <> (leftarg = boolean, rightarg = integer, function = tsql_bitdiferente);
  end if;
end $$;
update pg_cast set castcontext = 'a' where castsource = 'integer'::regtype and casttarget = 'boolean'::regtype;
create or replace function tsql_getdate() returns timestamp language sql stable as 'select localtimestamp(3)::timestamp';
create or replace function tsql_ts(a timestamp) returns timestamp language sql immutable as 'select a';
create or replace function tsql_ts(a date) returns timestamp language sql immutable as 'select a::timestamp';
create or replace function tsql_ts(a integer) returns timestamp language sql immutable as 'select timestamp ''1900-01-01'' + a * interval ''1 day''';
create or replace function tsql_ts(a text) returns timestamp language sql stable as 'select a::timestamp';
create or replace function tsql_day(a timestamp) returns integer language sql immutable as 'select extract(day from a)::integer';
create or replace function tsql_month(a timestamp) returns integer language sql immutable as 'select extract(month from a)::integer';
create or replace function tsql_year(a timestamp) returns integer language sql immutable as 'select extract(year from a)::integer';
create or replace function tsql_len(a text) returns integer language sql immutable as 'select length(rtrim(a))';
create or replace function tsql_replicate(a text, n integer) returns text language sql immutable as 'select repeat(a, greatest(n, 0))';
create or replace function tsql_dateadd(p text, n integer, a timestamp) returns timestamp language sql immutable as $f$
  select case when p in ('dd', 'd', 'day', 'dy', 'y') then a + n * interval '1 day'
              when p in ('mm', 'm', 'month') then a + n * interval '1 month'
              when p in ('yy', 'yyyy', 'year') then a + n * interval '1 year'
              when p in ('hh', 'hour') then a + n * interval '1 hour'
              when p in ('mi', 'n', 'minute') then a + n * interval '1 minute' end $f$;
create or replace function tsql_datediff(p text, a timestamp, b timestamp) returns integer language sql immutable as $f$
  select case when p in ('dd', 'd', 'day', 'dy', 'y') then b::date - a::date
              when p in ('mm', 'm', 'month') then ((extract(year from b) - extract(year from a)) * 12 + extract(month from b) - extract(month from a))::integer
              when p in ('yy', 'yyyy', 'year') then (extract(year from b) - extract(year from a))::integer
              when p in ('hh', 'hour') then (extract(epoch from date_trunc('hour', b) - date_trunc('hour', a)) / 3600)::integer
              when p in ('mi', 'n', 'minute') then (extract(epoch from date_trunc('minute', b) - date_trunc('minute', a)) / 60)::integer end $f$;
create table if not exists scripts_carregados (nome text primary key);
create schema if not exists master;
";

    static void Main(string[] args)
    {
        using (NpgsqlConnection pg = new NpgsqlConnection(conexaoPg))
        {
            pg.Open();
            // The tsql_dateadd and tsql_datediff functions set up here know only the day, month,
            // year, hour and minute parts and return null for any other part, such as second or
            // week, which SQL Server's DATEADD and DATEDIFF accept.
            new NpgsqlCommand(compatibilidade, pg).ExecuteNonQuery();
            foreach (string argumento in args.Where(a => a.Contains('=')))
            {
                string catalogo = argumento.Substring(0, argumento.IndexOf('=')), arquivo = argumento.Substring(argumento.IndexOf('=') + 1);
                NpgsqlCommand marca = new NpgsqlCommand("insert into scripts_carregados values (@n) on conflict do nothing", pg);
                marca.Parameters.AddWithValue("n", catalogo + ":" + Path.GetFileName(arquivo));
                if (marca.ExecuteNonQuery() == 0)
                    continue;
                using (SessaoTsql sessao = new SessaoTsql(conexaoPg))
                {
                    sessao.Catalogo = catalogo;
                    foreach (Resultado r in sessao.Executar(File.ReadAllText(arquivo), null).Where(r => r.mensagemErro != null))
                        Console.Error.WriteLine(arquivo + ": " + r.mensagemErro);
                }
                Console.WriteLine("Carregado: " + arquivo);
            }
        }
        new TdsServidor(conexaoPg).Iniciar(1433);
        Console.WriteLine("SQL Server (substituto) em 127.0.0.1:1433");
        LicencaServidor.Iniciar("http://127.0.0.1:5081/");
        Console.WriteLine("Servidor de licenças (substituto, sempre recusa) em 127.0.0.1:5081");
        ReceptorExportacao.Iniciar("http://127.0.0.1:5082/", conexaoPg);
        Console.WriteLine("Receptor das exportações (substituto) em 127.0.0.1:5082");
        Thread.Sleep(Timeout.Infinite);
    }
}
