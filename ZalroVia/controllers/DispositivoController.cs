/*
 * Gathers facts about the machine it runs on and keeps that machine's entry in the local device
 * registry table. The constructor fills the name, processor, OS and type fields once, and
 * setIdDispositivo reads the registry row that matches the machine name to get the id. The other
 * methods each open their own AppModel connection. They query or write rows in
 * master.dbo.tbsystemregistrydispositivos, keyed by machine name or token, build anonymous request
 * objects for the licence web call, and write errors to TBLOGERROR. A status of "1" is stored as
 * the code "ISTHRVL" and any other value as "ORWLJSA", and getStatusDispositivo reads that code
 * back as ATIVO or BLOQUEADO.
 */
using Newtonsoft.Json.Linq;
using ZalroVia.models;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Management;

namespace ZalroVia.controllers
{
    class DispositivoController
    {
        /// <summary>
        /// Set once by the constructor; idDispositivo stays empty when no registry row has this
        /// machine's name.
        /// </summary>
        string idDispositivo;
        string nmDispositivo;
        string tpDispositivo;
        /// <summary>
        /// Always the empty string, because setRAMDispositivo assigns nothing else.
        /// </summary>
        string ramDispositivo;
        string cpuDispositivo;
        /// <summary>
        /// Empty when the platform and version match none of the cases in setSODispositivo.
        /// </summary>
        string soDispositivo;


        /// <summary>
        /// Creating an instance runs a WMI query and a database query. setIdDispositivo sets the
        /// name itself before its lookup, so the id is found even though setNomeDispositivo is
        /// called after it here.
        /// </summary>
        public DispositivoController()
        {
            setCPUDispositivo();
            setIdDispositivo();
            setNomeDispositivo();
            setRAMDispositivo();
            setSODispositivo();
            setTpDispositivo();
        }

        /// <summary>
        /// Parameters are paired with fields exactly as written: idCliente goes into nmCondomino,
        /// idDispositivo into dtVencimento and nmDispositivo into token. statusDispositivo carries
        /// the device type ("Computador"), and OS, RAM and CPU are sent as empty strings.
        /// </summary>
        public object dadosCadastroDispositivo(string idCliente, string idDispositivo, string nmDispositivo)
        {
            var objRequisicao = new
            {
                operacao = "solicita_licenca",
                nmCondomino = idCliente,
                dtVencimento = idDispositivo,
                token = nmDispositivo,
                statusDispositivo = getTpDispositivo(),
                so_dispositivo = "",
                memoria_ram = "",
                cpu = ""
            };

            return objRequisicao;
        }

        /// <summary>
        /// The caller must close the returned reader, because that is what releases the connection.
        /// </summary>
        public SqlDataReader consultaDispositivosNaoCadastradados()
        {

            AppModel objConexao = new AppModel();
            SqlCommand cmd = new SqlCommand();
            // Lists computers that are not yet in the registry and whose dtAlterar falls under 180
            // days back. datediff(day, getdate(), dtAlterar) is negative for past dates, so
            // multiplying by -1 gives the days elapsed; a change 30 days ago gives 30 and the row
            // is kept. Every row also repeats quanti, the count of that same set.
            cmd.CommandText = "select computador, macAddress, (select COUNT(*) from tbComputador where computador not in (select nomeDispositivo from master.dbo.tbsystemregistrydispositivos) and (datediff(day,getdate(),dtAlterar)*(-1))<180) quanti from tbComputador where computador not in (select nomeDispositivo from master.dbo.tbsystemregistrydispositivos) and (datediff(day,getdate(),dtAlterar)*(-1))<180";
            cmd.Connection = objConexao.conectar();
            objConexao.abriConexao();
            // The connection stays open while the caller reads and closes with the reader.
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }


        /// <summary>
        /// Only the first licence row is read, and its idCliente is sent as dtVencimento. The
        /// device id goes in nmCondomino, under the same operation name that
        /// dadosCadastroDispositivo uses.
        /// </summary>
        public object solicitarLicenca(string idDispositivo, string token)
        {
            ClienteController clienteController = new ClienteController();
            SqlDataReader resultadoConsulta = clienteController.consultarLicenca();
            resultadoConsulta.Read();

            var jsonRequisicao = new
            {
                operacao = "solicita_licenca",
                dtVencimento = resultadoConsulta["idCliente"],
                nmCondomino = idDispositivo,
                token = token,
            };

            return jsonRequisicao;
        }

        public void atualizarStatusDispositivoBancoLocal(string token, string statusDispositivo)
        {
            AppModel objConexao = new AppModel();
            SqlCommand cmd = new SqlCommand();

            // Only the exact string "1" becomes the first code; any other value, including null,
            // becomes "ORWLJSA".
            if (statusDispositivo == "1")
            {
                statusDispositivo = "ISTHRVL";
            }
            else
            {
                statusDispositivo = "ORWLJSA";
            }

            // Updates every row with this token; when no row has it, nothing changes and no error
            // is raised.
            cmd.CommandText = "update master.dbo.tbsystemregistrydispositivos set statusDispositivo = @statusDispositivo where  token = @token";
            cmd.Parameters.AddWithValue("@statusDispositivo", statusDispositivo);
            cmd.Parameters.AddWithValue("@token", token);
            cmd.Connection = objConexao.conectar();
            objConexao.abriConexao();
            cmd.ExecuteNonQuery();
            objConexao.fecharConexao();
        }

        /// <summary>
        /// dadosCadastro must be JSON text with token and statusDispositivo. A parse error, a
        /// database error or any other exception makes the method return false instead of throwing.
        /// </summary>
        public bool cadastrarDispositivoBaseLocal(string dadosCadastro, string idDispositivo, string nmDispositivo)
        {
            try
            {
                string sincronizar;

                // Only the row for the machine this code runs on is marked sincronizar "1"; rows
                // for other names get "0".
                if (getNomeDispositivo() == nmDispositivo)
                {
                    sincronizar = "1";
                }
                else
                {
                    sincronizar = "0";
                }

                var json = JObject.Parse(dadosCadastro);


                AppModel objConexao = new AppModel();

                // A missing statusDispositivo converts to an empty string and so is stored as
                // "ORWLJSA".
                if (Convert.ToString(json["statusDispositivo"]) == "1")
                {
                    json["statusDispositivo"] = "ISTHRVL";
                }
                else
                {
                    json["statusDispositivo"] = "ORWLJSA";
                }

                SqlCommand cmd = new SqlCommand("insert into master.dbo.tbsystemregistrydispositivos (idDispositivo, nomeDispositivo,token,statusDispositivo,sincronizar) values (@idDispositivo, @nomeDispositivo, @token, @statusDispositivo, @sincronizar)", objConexao.conectar());
                // A null id or name is stored as an empty string, not as NULL.
                cmd.Parameters.AddWithValue("@idDispositivo", (object)idDispositivo ?? "");
                cmd.Parameters.AddWithValue("@nomeDispositivo", (object)nmDispositivo ?? "");
                cmd.Parameters.AddWithValue("@token", Convert.ToString(json["token"]));
                cmd.Parameters.AddWithValue("@statusDispositivo", Convert.ToString(json["statusDispositivo"]));
                cmd.Parameters.AddWithValue("@sincronizar", sincronizar);
                objConexao.abriConexao();
                // Disposing the connection here closes it after the insert.
                using (objConexao.conexao)
                    cmd.ExecuteNonQuery();

                return true;


            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Returns every registry row; the caller closes the reader, which also closes the
        /// connection.
        /// </summary>
        public SqlDataReader consultarDispositivosCadastrados()
        {
            AppModel objConexao = new AppModel();
            SqlCommand cmd = new SqlCommand("select * from master.dbo.tbsystemregistrydispositivos", objConexao.conectar());
            objConexao.abriConexao();
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// Returns true only when the first row for this machine name has sincronizar equal to 1.
        /// If no row matches, it returns false.
        /// </summary>
        public bool dispositivoSincronizador()
        {
            AppModel objConexao = new AppModel();
            SqlCommand cmd = new SqlCommand("select sincronizar from master.dbo.tbsystemregistrydispositivos where nomeDispositivo = @nomeDispositivo", objConexao.conectar());
            cmd.Parameters.AddWithValue("@nomeDispositivo", (object)getNomeDispositivo() ?? "");
            objConexao.abriConexao();

            SqlDataReader retornoSincronizador = cmd.ExecuteReader();


            if (retornoSincronizador.HasRows)
            {
                retornoSincronizador.Read();

                if (Convert.ToInt32(retornoSincronizador["sincronizar"]) == 1)
                {
                    objConexao.fecharConexao();
                    return true;
                }

                objConexao.fecharConexao();
                return false;

            }


            objConexao.fecharConexao();
            return false;
        }

        /// <summary>
        /// The name has to be set first, because the query filters on it.
        /// </summary>
        void setIdDispositivo()
        {

            AppModel objConexao = new AppModel();
            setNomeDispositivo();

            SqlCommand cmd = new SqlCommand("select idDispositivo from master.dbo.tbsystemregistrydispositivos where nomeDispositivo = @nomeDispositivo", objConexao.conectar());
            cmd.Parameters.AddWithValue("@nomeDispositivo", (object)getNomeDispositivo() ?? "");

            objConexao.abriConexao();

            SqlDataReader resultadoConsultaIdDispositivo = cmd.ExecuteReader();

            if (resultadoConsultaIdDispositivo.HasRows)
            {
                resultadoConsultaIdDispositivo.Read();
                idDispositivo = Convert.ToString(resultadoConsultaIdDispositivo["idDispositivo"]);
            }
            else
            {
                idDispositivo = "";
            }

            objConexao.fecharConexao();
        }

        public string getIdDispositivo()
        {
            return idDispositivo;
        }

        /// <summary>
        /// Reads the NetBIOS name of the local computer, which the registry rows use as their key.
        /// </summary>
        void setNomeDispositivo()
        {

            nmDispositivo = Environment.MachineName;

        }

        public string getNomeDispositivo()
        {
            return nmDispositivo;
        }

        void setTpDispositivo()
        {
            tpDispositivo = "Computador";
        }

        public string getTpDispositivo()
        {
            return tpDispositivo;
        }

        void setRAMDispositivo()
        {
            ramDispositivo = "";
        }

        public string getRAMDispositivo()
        {
            return ramDispositivo;
        }

        void setCPUDispositivo()
        {
            string nomeProcessador = "";

            using (ManagementObjectSearcher pesquisa = new ManagementObjectSearcher("select * from Win32_Processor"))
            {
                // Each processor overwrites the name, so on a machine with several processors the
                // last one reported is kept. With none reported, the value stays empty.
                foreach (ManagementObject processador in pesquisa.Get())
                {
                    nomeProcessador = processador["Name"].ToString();
                }

                cpuDispositivo = nomeProcessador;
            }
        }

        public string getCPUDispositivo()
        {
            return cpuDispositivo;
        }

        /// <summary>
        /// Turns Environment.OSVersion into a readable name. For example, NT 6.1 with "Service Pack
        /// 1" gives "Windows 7 Service Pack 1".
        /// </summary>
        void setSODispositivo()
        {
            OperatingSystem os = Environment.OSVersion;
            Version vs = os.Version;

            string operatingSystem = "";

            // On the Win32Windows platform only the minor version is checked; on Win32NT the major
            // version is checked first.
            if (os.Platform == PlatformID.Win32Windows)
            {
                switch (vs.Minor)
                {
                    case 0:
                        operatingSystem = "95";
                        break;
                    case 10:
                        if (vs.Revision.ToString() == "2222A")
                            operatingSystem = "98SE";
                        else
                            operatingSystem = "98";
                        break;
                    case 90:
                        operatingSystem = "Me";
                        break;
                    default:
                        break;
                }
            }
            else if (os.Platform == PlatformID.Win32NT)
            {
                switch (vs.Major)
                {
                    case 3:
                        operatingSystem = "NT 3.51";
                        break;
                    case 4:
                        operatingSystem = "NT 4.0";
                        break;
                    case 5:
                        if (vs.Minor == 0)
                            operatingSystem = "2000";
                        else
                            operatingSystem = "XP";
                        break;
                    // Any minor version above 2 falls into the last branch, so 6.3 gives "8.1".
                    case 6:
                        if (vs.Minor == 0)
                            operatingSystem = "Vista";
                        else if (vs.Minor == 1)
                            operatingSystem = "7";
                        else if (vs.Minor == 2)
                            operatingSystem = "8";
                        else
                            operatingSystem = "8.1";
                        break;
                    case 10:
                        operatingSystem = "10";
                        break;
                    default:
                        break;
                }
            }
            //make sure we actually got something in our OS check
            if (operatingSystem != "")
            {
                //got something.  let's prepend "Windows" and get more info.
                operatingSystem = "Windows " + operatingSystem;

                // The service pack is appended only when it is not an empty string.
                if (os.ServicePack != "")
                {

                    operatingSystem += " " + os.ServicePack;
                }

            }

            soDispositivo = operatingSystem;




        }

        public string getSODispositivo()
        {
            return soDispositivo;
        }

        /// <summary>
        /// True when at least one registry row has this machine's name, even if the status is
        /// blocked.
        /// </summary>
        public bool buscarCadastroDispositivo()
        {
            AppModel objConexao = new AppModel();
            SqlCommand cmd = new SqlCommand("select * from master.dbo.tbsystemregistrydispositivos where nomeDispositivo = @nomeDispositivo", objConexao.conectar());
            cmd.Parameters.AddWithValue("@nomeDispositivo", (object)getNomeDispositivo() ?? "");
            objConexao.abriConexao();

            SqlDataReader resultado = cmd.ExecuteReader();

            if (resultado.HasRows)
            {
                objConexao.fecharConexao();
                return true;
            }
            else
            {
                objConexao.fecharConexao();
                return false;
            }

        }

        /// <summary>
        /// There are three outcomes: the stored code "ISTHRVL" gives ATIVO, any other stored value
        /// gives BLOQUEADO, and no row gives NAO CADASTRADO.
        /// </summary>
        public string getStatusDispositivo()
        {
            AppModel objConexao = new AppModel();
            SqlCommand cmd = new SqlCommand("select statusDispositivo from master.dbo.tbsystemregistrydispositivos where nomeDispositivo = @nomeDispositivo", objConexao.conectar());
            cmd.Parameters.AddWithValue("@nomeDispositivo", (object)getNomeDispositivo() ?? "");
            objConexao.abriConexao();

            SqlDataReader resultado = cmd.ExecuteReader();

            if (resultado.HasRows)
            {
                resultado.Read();

                if (Convert.ToString(resultado["statusDispositivo"]) == "ISTHRVL")
                {
                    objConexao.fecharConexao();
                    return "ATIVO";
                }
                else
                {
                    objConexao.fecharConexao();
                    return "BLOQUEADO";
                }
            }
            else
            {
                objConexao.fecharConexao();
                return "NAO CADASTRADO";
            }



        }

        public string getDispositivoSincronizador()
        {
            AppModel objConexao = new AppModel();
            // "top 1" has no order by, so when several rows have sincronizar = 1 the one returned
            // is not fixed.
            SqlCommand cmd = new SqlCommand("select top 1 * from master.dbo.tbsystemregistrydispositivos where sincronizar = 1", objConexao.conectar());
            objConexao.abriConexao();
            SqlDataReader resultado = cmd.ExecuteReader();
            resultado.Read();

            // When no row exists, reading the column throws, and the catch returns an empty
            // string. The finally block closes the connection in both cases.
            try
            {
                return Convert.ToString(resultado["nomeDispositivo"]);
            }
            catch
            {
                return "";
            }
            finally
            {
                objConexao.fecharConexao();
            }

        }

        public void setLogError(string msgError)
        {
            AppModel objConexao = new AppModel();
            SqlCommand cmd = new SqlCommand();
            // The System column is always 'OMNIPANEL', and the date comes from the database
            // server's clock.
            cmd.CommandText = "insert into TBLOGERROR (System, Date, Message) values ('OMNIPANEL',GETDATE(), @msgError)";
            cmd.Parameters.AddWithValue("@msgError", msgError);
            cmd.Connection = objConexao.conectar();
            objConexao.abriConexao();
            cmd.ExecuteNonQuery();
            objConexao.fecharConexao();
        }

    }
}
