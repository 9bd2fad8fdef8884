using System;
using System.IO;

namespace TortadorSync
{
    /// <summary>
    /// Helpers that find and read config.ini, the settings file kept beside the executable.
    /// </summary>
    public static class Procedimentos
    {
        /// <summary>
        /// The web link in use (LINK= in config.ini); "homologacao" marks the test link.
        /// </summary>
        public static string link = "";

        public static string achaConfig()
        {
            // An empty string tells the caller that there is no config.ini beside the program.
            string endereco = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini");
            return File.Exists(endereco) ? endereco : string.Empty;
        }

        public static string leConteudoConfig(string endereco)
        {
            // Line ends are made this system's own, since the values are cut at Environment.NewLine.
            return File.ReadAllText(endereco).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        /// <summary>
        /// Returns the text between the first inicio and the next fim after it, or the rest of the
        /// text when no fim follows. Without inicio the result is an empty string.
        /// </summary>
        public static string getBetween(string texto, string inicio, string fim)
        {
            int posicaoInicio = texto.IndexOf(inicio, StringComparison.Ordinal);
            if (posicaoInicio < 0)
                return "";
            posicaoInicio += inicio.Length;

            int posicaoFim = texto.IndexOf(fim, posicaoInicio, StringComparison.Ordinal);
            if (posicaoFim < 0)
                return texto.Substring(posicaoInicio);
            return texto.Substring(posicaoInicio, posicaoFim - posicaoInicio);
        }
    }
}
