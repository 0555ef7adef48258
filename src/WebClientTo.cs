/*
 * Makes WebClient apply one caller-set millisecond timeout to every request it builds, covering
 * both the response wait and stream reads and writes.
 */
using System;
using System.Net;
namespace server
{
    public class WebClientTo : System.Net.WebClient
    {
        public WebClientTo(int timeout)
        {
            this.Timeout = timeout;
        }

        public int Timeout { get; set; }

        protected override WebRequest GetWebRequest(Uri address)
        {
            // Non-HTTP schemes make this cast throw.
            HttpWebRequest result = (HttpWebRequest)base.GetWebRequest(address);

            result.Timeout = Timeout;
            result.ReadWriteTimeout = Timeout;

            return result;
        }
    }
}
