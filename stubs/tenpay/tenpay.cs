// Stand-in for the tenpay payment library: builds the signed request URL that sends the buyer to
// the gateway, and checks the MD5 signature of what the gateway sends back. The gateway itself is
// an outside service and is not rebuilt. Only what the shop calls.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace tenpay
{
    public class TenpayUtil
    {
        public static string BuildRandomStr(int length)
        {
            Random rand = new Random();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < length; i++)
                sb.Append(rand.Next(10));
            return sb.ToString();
        }

        /// <summary>MD5 (upper-case hex) of the non-empty parameters but sign, sorted by name, joined as a=1&amp;b=2&amp;key=KEY.</summary>
        public static string Sign(SortedDictionary<string, string> parameters, string key)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> p in parameters)
                if (p.Key != "sign" && !string.IsNullOrEmpty(p.Value))
                    sb.Append(p.Key + "=" + p.Value + "&");
            sb.Append("key=" + key);
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
            return BitConverter.ToString(hash).Replace("-", "");
        }
    }

    public class PayRequestHandler
    {
        private readonly HttpContext context;
        private readonly SortedDictionary<string, string> parameters = new SortedDictionary<string, string>(StringComparer.Ordinal);
        private string key = "";
        private string gateUrl = "";

        public PayRequestHandler(HttpContext context) { this.context = context; }

        public void setKey(string key) { this.key = key; }

        public void init()
        {
            gateUrl = "https://www.tenpay.com/cgi-bin/v1.0/pay_gate.cgi";
            parameters.Clear();
        }

        public void setParameter(string name, string value) { parameters[name] = value; }

        public string getRequestURL()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> p in parameters)
                if (!string.IsNullOrEmpty(p.Value))
                    sb.Append(p.Key + "=" + HttpUtility.UrlEncode(p.Value, Encoding.UTF8) + "&");
            return gateUrl + "?" + sb + "sign=" + TenpayUtil.Sign(parameters, key);
        }
    }

    public class PayResponseHandler
    {
        private readonly HttpContext context;
        private readonly SortedDictionary<string, string> parameters = new SortedDictionary<string, string>(StringComparer.Ordinal);
        private string key = "";

        public PayResponseHandler(HttpContext context)
        {
            this.context = context;
            foreach (string name in context.Request.QueryString.AllKeys)
                if (name != null) parameters[name] = context.Request.QueryString[name];
            foreach (string name in context.Request.Form.AllKeys)
                if (name != null) parameters[name] = context.Request.Form[name];
        }

        public void setKey(string key) { this.key = key; }

        public string getParameter(string name)
        {
            string value;
            return parameters.TryGetValue(name, out value) ? value : "";
        }

        public bool isTenpaySign()
        {
            return getParameter("sign").ToUpper() == TenpayUtil.Sign(parameters, key);
        }

        /// <summary>Sends the buyer on to the shop's page that shows the result.</summary>
        public void doShow(string url)
        {
            context.Response.Write("<html><head><meta http-equiv=\"refresh\" content=\"0;url=" + url + "\"></head></html>");
        }
    }
}
