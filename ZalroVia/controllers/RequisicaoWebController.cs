/*
 * Posts a request object as JSON to the licence service path /registro/dispositivo and keeps the
 * reply in the shared static response field. An ambiente value of 1 selects the production base
 * address and any other value the test one; getUrlRequisicao makes the same choice.
 */
using System;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace ZalroVia.controllers
{
    class RequisicaoWebController
    {
        static int ambiente = 1;
        public static string urlWebServiceTeste = "http://192.168.50.160/";
        public static string urlWebServiceProducao = "https://licensing.example/";
        public static HttpResponseMessage response;

        public static async Task solicitarLicensa(object jsonRequisicao)
        {


            // A new client per call, disposed when the call ends.
            using HttpClient client = new HttpClient();

            if (ambiente == 1)
            {
                client.BaseAddress = new Uri(urlWebServiceProducao);
            }
            else
            {
                client.BaseAddress = new Uri(urlWebServiceTeste);
            }

            // Add an Accept header for JSON format.
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // Reading Result waits for the post to finish. Because response is shared and
            // overwritten on every call, it should be read right after this returns.
            response = client.PostAsJsonAsync("/registro/dispositivo", jsonRequisicao).Result;  // Blocking call!

        }

        public static string getUrlRequisicao()
        {
            if (ambiente == 1)
            {
                return urlWebServiceProducao;
            }
            return urlWebServiceTeste;
        }
    }
}
