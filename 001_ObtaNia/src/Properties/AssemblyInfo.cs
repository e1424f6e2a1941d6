using System.Web.UI;

[assembly: WebResource("ObtaNia.lib.js", "text/javascript")]
[assembly: WebResource("ObtaNia.Arrback.gif", "image/gif")]
[assembly: WebResource("ObtaNia.ArrForward.gif", "image/gif")]
[assembly: WebResource("ObtaNia.ArrUp.gif", "image/gif")]
[assembly: WebResource("ObtaNia.ArrDown.gif", "image/gif")]
[assembly: WebResource("ObtaNia.CalendarIcon.gif", "image/gif")]
[assembly: WebResource("ObtaNia.calendar.bmp", "image/bmp")]
