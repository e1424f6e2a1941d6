/*
 * Renders a time of day as a row of HTML drop-down lists and reads the chosen values back into a
 * TimeSpan on postback. RenderContents writes a select for hours, optional selects for minutes,
 * seconds and milliseconds, and an AM/PM select in 12-hour mode, marking the options that match
 * the current Time. Every select name starts with the prefix from GetInstanceID, and LoadPostData
 * rebuilds Time from those same names. The registration made in OnPreRender on each request is
 * what makes the page call LoadPostData on the following postback.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Globalization;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace ObtaNia
{
    /// <summary>
    /// The toolbox markup template and bitmap resource only affect how the control appears in a
    /// designer; at run time the class is a WebControl that also takes part in postback data
    /// loading.
    /// </summary>
    [ToolboxData("<{0}:TimeMachine runat=server></{0}:TimeMachine>")]
    [ToolboxBitmap(typeof(TimeMachine), "ObtaNia.calendar.bmp")]
    public class TimeMachine : WebControl, IPostBackDataHandler
    {
        private bool validDateSelected = false;

        /// <summary>
        /// Holds the time that is both rendered and rebuilt from post data; it starts at zero and
        /// is not kept in view state, so between requests it survives only through the posted
        /// lists.
        /// </summary>
        private TimeSpan time = new TimeSpan();

        private bool showMinutes = true;
        private bool showSeconds = false;
        private bool showMiliseconds = false;

        private eTimeMode timeMode = eTimeMode.Hours24;

        private DateTime selectedTime = DateTime.Now;

        private DateTime defaultDisplayTime = DateTime.Now;

        private string cultureName = CultureInfo.CurrentCulture.Name;

        private CultureInfo culture;

        /// <summary>
        /// The culture is resolved from the name captured when the field initializers ran, which is
        /// the current culture of the thread creating the control.
        /// </summary>
        public TimeMachine()
        {
            culture = CultureInfo.GetCultureInfo(cultureName);
        }

        [Description("The text in the textbox")]
        [Category("Behavior")]
        [Bindable(true)]
        [DefaultValue("")]
        public string Text
        {
            get
            {
                // Returns null when nothing is stored under the "txtValue" view-state key.
                return ViewState["txtValue"] != null ? (string)ViewState["txtValue"] : null;
            }
            internal set
            {
                try
                {
                    value.Split('/');
                }
                catch
                {
                    validDateSelected = false;
                }
            }
        }

        [Category("Behavior")]
        [Bindable(false)]
        [DefaultValue("The selected Time")]
        public TimeSpan Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }


        [Bindable(false)]
        [Category("Behavior")]
        [DefaultValue("")]
        public bool ValidDateSelected
        {
            get
            {
                return validDateSelected;
            }
        }

        [Bindable(false), Category("Behavior"), DefaultValue("")]
        public bool ShowMinutes
        {
            get
            {
                return showMinutes;
            }
            set
            {
                showMinutes = value;
            }
        }

        [Bindable(false), Category("Behavior"), DefaultValue("")]
        public bool ShowSeconds
        {
            get
            {
                return showSeconds;
            }
            set
            {
                showSeconds = value;
            }
        }
        
        [Bindable(false), Category("Behavior"), DefaultValue("")]
        public bool ShowMiliseconds
        {
            get
            {
                return showMiliseconds;
            }
            set
            {
                showMiliseconds = value;
            }
        }

        /// <summary>
        /// TimeMode decides which hour range is listed, whether the AM/PM list is rendered, and
        /// whether LoadPostData folds the AM/PM choice into the hour.
        /// </summary>
        [Bindable(true), Category("Behavior"), DefaultValue(false)]
        [Description("The calendar type to display")]
        public eTimeMode TimeMode
        {
            get
            {
                return timeMode;
            }
            set
            {
                timeMode = value;
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {

            // Worked example in 12-hour mode: for Time 13:05, (13 + 11) % 12 + 1 is 2, so option 2
            // is selected and the AM/PM list marks PM; for 0:30 the result is 12, with AM left
            // selected.
            int iStartHourPoint = TimeMode == eTimeMode.Hours24 ? 0 : 1;
            // The end point is exclusive, so 12-hour mode lists 1 through 12 and 24-hour mode
            // lists 0 through 23.
            int iEndHourPoint = TimeMode == eTimeMode.Hours24 ? 24 : 13;
            // The hour of Time as the hour list shows it: 0 to 23, or 12, 1 to 11 on a 12-hour clock.
            int iSelectedHour = TimeMode == eTimeMode.Hours24 ? time.Hours : (time.Hours + 11) % 12 + 1;
            // The request URL is only read outside the designer, where a live Page and Request
            // exist.
            if (!this.DesignMode)
            {
                string x = this.Page.Request.Url.AbsoluteUri;
                // When the absolute URI does not begin with either of the two local addresses
                // compared here, an alert script is written ahead of the lists.
                if (x.Substring(0, 16) != "http://localhost" && x.Substring(0, 16) != "http://127.0.0.1")
                    writer.Write("<script>alert('This demo version of TimeMachine can only be used for local development\\r\\n\\r\\nYou can purchase the full version for $20 by emailing sales@vendor.example');</script>");
            }

            // The opening and closing div are written as raw text, so they are not part of the tag
            // stack that RenderBeginTag and RenderEndTag keep balanced.
            writer.Write("<div>");
            // The lists carry only a name, built from the instance prefix, and LoadPostData must
            // look up exactly these suffixes.
            writer.AddAttribute(HtmlTextWriterAttribute.Name, GetInstanceID() + "Hours");
            writer.RenderBeginTag(HtmlTextWriterTag.Select);
            
            // A leading option with an empty value acts as the "H" placeholder; if it is posted,
            // int.TryParse fails on the empty string and the hour reads as 0.
            writer.AddAttribute(HtmlTextWriterAttribute.Value, "");
            writer.RenderBeginTag(HtmlTextWriterTag.Option);
            writer.Write(HttpUtility.HtmlEncode("H"));
            writer.RenderEndTag();

            for (int i = iStartHourPoint; i < iEndHourPoint; i++)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, i.ToString());
                // Only the option equal to iSelectedHour is marked; if none matches, the browser
                // shows the placeholder, which is the first option.
                if (i == iSelectedHour) writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.Write(HttpUtility.HtmlEncode(i.ToString()));
                writer.RenderEndTag();
            }

            writer.RenderEndTag();

            // The minutes, seconds and milliseconds lists each follow the hours pattern: a
            // placeholder with an empty value, then one option per value, with the one matching
            // Time marked.
            if (showMinutes)
            {

                writer.AddAttribute(HtmlTextWriterAttribute.Name, GetInstanceID() + "Minutes");
                writer.RenderBeginTag(HtmlTextWriterTag.Select);

                writer.AddAttribute(HtmlTextWriterAttribute.Value, "");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.Write(HttpUtility.HtmlEncode("M"));
                writer.RenderEndTag();

                for (int i = 0; i < 60; i++)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, i.ToString());
                    if (i == time.Minutes) writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                    writer.RenderBeginTag(HtmlTextWriterTag.Option);
                    writer.Write(HttpUtility.HtmlEncode(i.ToString()));
                    writer.RenderEndTag();
                }

                writer.RenderEndTag();
            }
            if (showSeconds)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Name, GetInstanceID() + "Seconds");
                writer.RenderBeginTag(HtmlTextWriterTag.Select);

                writer.AddAttribute(HtmlTextWriterAttribute.Value, "");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.Write(HttpUtility.HtmlEncode("S"));
                writer.RenderEndTag();

                for (int i = 0; i < 60; i++)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, i.ToString());
                    if (i == time.Seconds) writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                    writer.RenderBeginTag(HtmlTextWriterTag.Option);
                    writer.Write(HttpUtility.HtmlEncode(i.ToString()));
                    writer.RenderEndTag();
                }

                writer.RenderEndTag();
            }
            if (showMiliseconds)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Name, GetInstanceID() + "Miliseconds");
                writer.RenderBeginTag(HtmlTextWriterTag.Select);

                writer.AddAttribute(HtmlTextWriterAttribute.Value, "");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.Write(HttpUtility.HtmlEncode("MS"));
                writer.RenderEndTag();

                // The 1000 options cover 0 to 999, the full range of TimeSpan.Milliseconds for a
                // non-negative span.
                for (int i = 0; i < 1000; i++)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, i.ToString());
                    if (i == time.Milliseconds) writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                    writer.RenderBeginTag(HtmlTextWriterTag.Option);
                    writer.Write(HttpUtility.HtmlEncode(i.ToString()));
                    writer.RenderEndTag();
                }

                writer.RenderEndTag();

            }

            // AM carries no selected attribute, so the browser shows AM unless PM is marked
            // because the hour of Time is 12 or later.
            if (TimeMode == eTimeMode.Hours12)
            {

                writer.AddAttribute(HtmlTextWriterAttribute.Name, GetInstanceID() + "AMPM");
                writer.RenderBeginTag(HtmlTextWriterTag.Select);

                writer.AddAttribute(HtmlTextWriterAttribute.Value, "AM");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.Write(HttpUtility.HtmlEncode("AM"));
                writer.RenderEndTag();

                writer.AddAttribute(HtmlTextWriterAttribute.Value, "PM");
                if (time.Hours >= 12) writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.Write(HttpUtility.HtmlEncode("PM"));
                writer.RenderEndTag();

                writer.RenderEndTag();

            }

            writer.Write("</div>");

        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Nothing is posted under UniqueID itself, so the page is asked to call LoadPostData
            // on the next postback.
            Page.RegisterRequiresPostBack(this);
        }

        /// <summary>
        /// PostDataKey is not used; the values come from the names built by GetInstanceID instead.
        /// </summary>
        public virtual bool LoadPostData(string PostDataKey, NameValueCollection postCollection)
        {
            // Time is read from the lists posted under the instance prefix; an untouched or
            // hidden list counts as 0.
            string prefix = GetInstanceID();
            int.TryParse(postCollection[prefix + "Hours"], out int hours);
            int.TryParse(postCollection[prefix + "Minutes"], out int minutes);
            int.TryParse(postCollection[prefix + "Seconds"], out int seconds);
            int.TryParse(postCollection[prefix + "Miliseconds"], out int miliseconds);
            // On a 12-hour clock 12 AM is hour 0 and 1 PM is hour 13.
            if (TimeMode == eTimeMode.Hours12)
                hours = hours % 12 + (postCollection[prefix + "AMPM"] == "PM" ? 12 : 0);
            // The day component is always 0. The TimeSpan constructor adds up total ticks, so a
            // posted value outside a list's range carries into the next unit; for example, 75
            // minutes becomes 1 hour 15 minutes.
            Time = new TimeSpan(0, hours, minutes, seconds, miliseconds);

            // Returning false means the page never queues this control for
            // RaisePostDataChangedEvent, even when the time changed.
            return false;
        }


        /// <summary>
        /// Left empty; because LoadPostData returns false, the page does not call it for this
        /// control.
        /// </summary>
        public virtual void RaisePostDataChangedEvent()
        {

        }

        /// <summary>
        /// Replacing "$" removes the separator that naming containers put into UniqueID, so for
        /// example "ctl00$tm1" becomes "ctl00atm1"; rendering and reading must use this same
        /// prefix.
        /// </summary>
        private string GetInstanceID()
        {
            return this.UniqueID.Replace("$", "a");
        }


    }
}
