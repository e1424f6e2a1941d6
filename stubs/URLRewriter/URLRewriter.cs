// Stand-in for the URLRewriter library: the handler factory that the install wizard registers for
// *.<ext>. It turns the links STR.goURL makes in rewritten mode back into pages, by the <rule>s of
// the <rewriter> section in web.config (url: a regular expression on the path; to: the page and
// its query, with $1.. from the match), keeping the request's own query string. Any other request
// goes to the page it names, or, when it names no page (index.html under *.html), to its file.
using System.Configuration;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Xml;

namespace URLRewriter
{
    public class RewriterSection : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            return section;
        }
    }

    public class RewriterFactoryHandler : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            XmlNode rules = (XmlNode)ConfigurationManager.GetSection("rewriter");
            string path = context.Request.Path.Substring(context.Request.ApplicationPath.TrimEnd('/').Length);
            foreach (XmlElement rule in rules.SelectNodes("rule"))
            {
                Match m = Regex.Match(path, rule.GetAttribute("url"), RegexOptions.IgnoreCase);
                if (!m.Success)
                    continue;
                string[] to = m.Result(rule.GetAttribute("to")).Split(new[] { '?' }, 2);
                string query = context.Request.QueryString.ToString();
                if (to.Length > 1)
                    query = query.Length > 0 ? to[1] + "&" + query : to[1];
                context.RewritePath("~" + to[0], "", query);
                url = context.Request.Path;
                pathTranslated = context.Server.MapPath(url);
                break;
            }
            if (!url.EndsWith(".aspx", System.StringComparison.OrdinalIgnoreCase))
                return new FileHandler();
            return PageParser.GetCompiledPageInstance(url, pathTranslated, context);
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
        }
    }

    class FileHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            string file = context.Request.PhysicalPath;
            if (!File.Exists(file))
                throw new HttpException(404, "Not found");
            context.Response.ContentType = MimeMapping.GetMimeMapping(file);
            context.Response.TransmitFile(file);
        }
    }
}
