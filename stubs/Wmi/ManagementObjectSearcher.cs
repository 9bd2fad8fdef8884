// Stand-in for WMI (System.Management), which Mono does not implement: only what
// DispositivoController calls. "select * from Win32_Processor" is answered with one object per
// processor of this machine, read from /proc/cpuinfo; any other class gives no objects.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string consulta;

        public ManagementObjectSearcher(string consulta)
        {
            this.consulta = consulta;
        }

        public List<ManagementObject> Get()
        {
            List<ManagementObject> processadores = new List<ManagementObject>();
            if (consulta.IndexOf("Win32_Processor", StringComparison.OrdinalIgnoreCase) < 0 || !File.Exists("/proc/cpuinfo"))
                return processadores;

            foreach (string linha in File.ReadAllLines("/proc/cpuinfo"))
            {
                int separador = linha.IndexOf(':');
                if (separador < 0)
                    continue;
                string chave = linha.Substring(0, separador).Trim();
                string valor = linha.Substring(separador + 1).Trim();
                if (chave == "processor")
                    processadores.Add(new ManagementObject());
                else if (processadores.Count > 0)
                    processadores[processadores.Count - 1].cpuinfo[chave] = valor;
            }
            return processadores;
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        internal Dictionary<string, string> cpuinfo = new Dictionary<string, string>();

        public object this[string propriedade]
        {
            get
            {
                if (propriedade != "Name")
                    return null;
                // x86 names the processor in "model name"; ARM gives only its implementer and part.
                string nome;
                if (cpuinfo.TryGetValue("model name", out nome))
                    return nome;
                string fabricante, modelo;
                cpuinfo.TryGetValue("CPU implementer", out fabricante);
                cpuinfo.TryGetValue("CPU part", out modelo);
                return ("CPU " + fabricante + " " + modelo).Trim();
            }
        }
    }
}
