/*
 * Renders an ASP.NET date-picker control: a text input plus an optional image or button trigger,
 * and a calendar panel whose day grid is drawn in the browser by a script resource. At render
 * time, RenderContents writes the input, the trigger from RendereCalendarType, a per-instance
 * style block from BuildStyleSheet, and the calendar markup. It then emits a script that builds a
 * per-instance DateControl object from the chosen date, format, culture month and day names, and
 * visibility flags. On postback the input's value comes back under the control's UniqueID, and
 * LoadPostData passes it to Text. Text parses it into the SelectedDate kept in ViewState.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace ObtaNia
{
	/// <summary>
	/// Chooses which pieces RenderContents and RendereCalendarType emit: the text input, an image
	/// or button trigger, or only the calendar panel.
	/// </summary>
	public enum eCalendarType {
		TextBoxAndImage, JustCalendar, TextboxAndButton, JustImage, JustButton, JustTextBox
	}
	/// <summary>
	/// Order of the day and month fields in slash-separated text, used both by the Text setter and
	/// by the format string passed to the client script.
	/// </summary>
	public enum eFormatType {
		DDMMYYYY, MMDDYYYY
	}
    public enum eTimeMode
    {
        Hours24, Hours12
    }

    /// <summary>
    /// The toolbox bitmap is an embedded resource in this assembly, and ToolboxData is the markup
    /// the designer inserts when the control is dropped on a page.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(DaintyDate), "ObtaNia.calendar.bmp"),
    System.Web.UI.ToolboxData("<{0}:DaintyDate runat=server></{0}:DaintyDate>")]

    public class DaintyDate : System.Web.UI.WebControls.WebControl, System.Web.UI.IPostBackDataHandler
	{
		/// <summary>
		/// These colours and flags are plain fields, not ViewState entries, so a value set from
		/// code lasts only for the current request unless it is set again.
		/// </summary>
		private System.Drawing.Color headerBackColor = System.Drawing.Color.FromName("#18AC18");
		private System.Drawing.Color backColor = System.Drawing.Color.FromName("#FFFFFF");
		private System.Drawing.Color normalDayColor = System.Drawing.Color.FromName("#FFFFFF");
		private System.Drawing.Color otherMonthDayFontColor = System.Drawing.Color.FromName("#B3B3B3");
		private System.Web.UI.WebControls.FontInfo headerFont;
		/// <summary>
		/// Set only by the SelectedDate and Text setters during the current request; it is not kept
		/// across postbacks.
		/// </summary>
		private bool validDateSelected=false;

		private bool displayTodayButton=false;
		private bool displayNoneButton=false;
		private bool displayWeekNumber=false;
		private bool enableTextBox=true;
		private bool abbreviateMonths=false;
        /// <summary>
        /// Passed to the client script; the Text setter clears it after a successful parse and sets
        /// it again after a failed one.
        /// </summary>
        private bool showDefaultDate = true;
		
		private eCalendarType calendarType=eCalendarType.TextBoxAndImage;
		private string buttonText="Select";
		private eFormatType formatType=eFormatType.DDMMYYYY;
        /// <summary>
        /// The field itself is not read in the code shown; SelectedDate reads and writes ViewState
        /// instead.
        /// </summary>
        private DateTime selectedDate=DateTime.Now;
        /// <summary>
        /// Year, month and day of this value seed the client calendar; the SelectedDate setter
        /// overwrites it, but the Text setter does not.
        /// </summary>
        private DateTime defaultDisplayDate = DateTime.Now;
        /// <summary>
        /// Resolved once from the thread culture when the instance is created; CultureName replaces
        /// both this and culture together.
        /// </summary>
        private string cultureName = System.Globalization.CultureInfo.CurrentCulture.Name;
        System.Globalization.CultureInfo culture;
		string CalendarBodyStyle="";
		string CSS="";

		public DaintyDate()
		{
            // Builds the culture from the field initialiser so GetMonths and GetDaysOfTheWeek have
            // names even when CultureName is never set.
            culture = System.Globalization.CultureInfo.GetCultureInfo(cultureName);
            
            //Set mm/dd/yyyy as the default display
            formatType = eFormatType.MMDDYYYY;

			//Set default font
			headerFont=this.Font;
		}		         
		                
        /// <summary>
        /// Every class name is prefixed with GetInstanceID, so two controls on one page do not
        /// share or override each other's rules. It must run at render time, after all properties
        /// are final, because the colours and calendarType are read into the string.
        /// </summary>
        protected void BuildStyleSheet()
        {
            // CSS is rebuilt from scratch on each call, not appended to, so repeated renders do
            // not duplicate rules.
            CSS = "<style>";
            // ColorTranslator.ToHtml writes each colour as a name or #RRGGBB string that browsers
            // accept.
            CSS += "."+ GetInstanceID() + @"HeaderStyle{
                        text-align:center;
                        
                        
                        background-color:" + ColorTranslator.ToHtml(headerBackColor) + @";
                        height:18px;
                     }
                    ." + GetInstanceID() + @"day{
                        text-align:center;
                        font-size:11px;
                        width:15px;
                    }

                    ." + GetInstanceID() + @"dim
                    {
	                    background-color:" + ColorTranslator.ToHtml(BackColor) + @";
                        text-align:center;
                        font-size:11px;
                        color:" + ColorTranslator.ToHtml(otherMonthDayFontColor) + @";
                        width:15px;
                    }

                    ." + GetInstanceID() + @"dayMn{
                        text-align:center;
                        font-size:11px; 
                        width:15px;
                        border-bottom: solid #B3B3B3 1px;
                    }

                    ." + GetInstanceID() + @"header{
                        text-align:center;
                        font-size:12px; 
                    }

                    ." + GetInstanceID() + @"selectedDayCell{
                        border-style:dotted;
                        border-width:1px;
                        border-color:#B35412;
                        background-color:#F3E18D;
                        cursor:pointer;
                    }

                    ." + GetInstanceID() + @"normalDayCell{
                        border-style:solid;
                        border-width:1px;
                        border-color:" + ColorTranslator.ToHtml(normalDayColor) + @";
                        background-color:" + ColorTranslator.ToHtml(backColor) + @";
                        cursor:pointer;
                        width:15px;
                        height:15px;
                    }

                    ." + GetInstanceID() + @"mainTable{
                        width:160px;height:140px;
                        font-family:Arial;
                        background-color:" + ColorTranslator.ToHtml(backColor) + @";
                        border-width:1px;
                        border-style:solid;
                        border-color:#8A99BA;";
            
            // Every mode except JustCalendar starts with the panel hidden and floating, so it
            // appears only when the client script toggles it; JustCalendar keeps it in normal
            // flow.
            CSS += (calendarType!=eCalendarType.JustCalendar?"visibility:hidden;position:absolute;":"");
            
            CSS += @"}

                    ." + GetInstanceID() + @"weekNumber{
                        background-color:#9FBEF4;
                    }
                    
                    ." + GetInstanceID() + @"mOverHighlight{
                        background-color:white;
                        color:black;
                    }

                    ." + GetInstanceID() + @"mOverHighlightHover{
                        background-color:#316AC5;
                        color:white;
                        cursor:pointer;
                    }

                    ." + GetInstanceID() + @"dropMenu{
                        border-color:#8A99BA;
                        z-index:99999;
                        border-style:solid;
                        border-width:1px;
                        font-family:Arial;
                        font-size:10px;
                        background-color:White;
                        visibility:hidden;
                        position:absolute;
                    }

                    ";
                    // The closing tag is added separately so the block written by RenderContents
                    // is a complete style element.
                    CSS +="</style>";
        }

		/// <summary>
		/// The order matters. The input opens an outer table cell that RendereCalendarType closes,
		/// and CSS is written before s so the classes exist when the calendar markup appears.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			// Each URL points at a resource embedded in this assembly, resolved through the page's
			// ClientScript manager.
			string libjs = this.Page.ClientScript.GetWebResourceUrl(GetType(), "ObtaNia.lib.js");
			string back = this.Page.ClientScript.GetWebResourceUrl(GetType(), "ObtaNia.Arrback.gif");
			string forward = this.Page.ClientScript.GetWebResourceUrl(GetType(), "ObtaNia.ArrForward.gif");
			string up = this.Page.ClientScript.GetWebResourceUrl(GetType(), "ObtaNia.ArrUp.gif");
			string down = this.Page.ClientScript.GetWebResourceUrl(GetType(), "ObtaNia.ArrDown.gif");
				
			string s ="";
			// Only JustCalendar clears this, so that mode shows the panel inline and open while
			// the textbox itself is hidden.
			bool hideCalendar = true;
			string extraStyle ="";
			CalendarBodyStyle="width:160px;height:140px;font-family:Arial;border-color:#8A99BA;border-width:1px;border-style:solid;";
			
			writer.Write(@"<table border=0 cellpadding=0><tr><td valign=""middle"">");
				// In the designer, a JustCalendar control gets a visible black border instead of
				// an input, because the calendar panel is its only visible part.
				if (DesignMode && calendarType==eCalendarType.JustCalendar)
				{
					BorderStyle=System.Web.UI.WebControls.BorderStyle.Solid;
					BorderWidth=1; BorderColor=System.Drawing.Color.Black;	
				}
				else
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
					// Naming the input by UniqueID is what makes ASP.NET route the posted value
					// back to this control's LoadPostData.
					writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
					if (!enableTextBox) writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "true");
					if (calendarType==eCalendarType.JustCalendar)
					{
						// The input is still rendered but collapsed, so the picked date keeps
						// posting back even when only the calendar shows.
						extraStyle+="visibility:hidden;display:none;width:0px;";
						hideCalendar=false;
					}
					if (calendarType==eCalendarType.JustImage || calendarType==eCalendarType.JustButton) 
						extraStyle+="visibility:hidden;display:none;width:0px;";
					// With no separate trigger, a click on the textbox itself opens the calendar.
					if (calendarType==eCalendarType.JustTextBox)
						writer.AddAttribute(HtmlTextWriterAttribute.Onclick,GetInstanceID() + "Class.toggleCalendarShow();");
					// The client script looks up the input by this id to write the picked date
					// into it.
					writer.AddAttribute(HtmlTextWriterAttribute.Id, "txt" + GetInstanceID());
					if (Text!=null)
					{						
						// Text is null when nothing valid has been stored, and then the value
						// attribute is left out entirely.
						writer.AddAttribute(HtmlTextWriterAttribute.Value,Text);
					}
					writer.AddAttribute(HtmlTextWriterAttribute.Style, extraStyle);
					writer.RenderBeginTag(HtmlTextWriterTag.Input);
					writer.RenderEndTag();
				}			
			
			writer.Write(RendereCalendarType());
			
			// The floating panel gets a z-index just under the dropMenu value of 99999, so month
			// and year menus draw above it.
			CalendarBodyStyle+=(calendarType==eCalendarType.JustCalendar?"position:relative;":"z-index:99998;position:absolute;background-color:" + ColorTranslator.ToHtml(BackColor) + "; ");
			CalendarBodyStyle+=(!hideCalendar?"visibility:visible;":"visibility:hidden;");
            
            //menus for the years and months dropdown
            
			if (!DesignMode || (DesignMode && calendarType==eCalendarType.JustCalendar))
			{
				s+="<div class='" + GetInstanceID() + "dropMenu' id='divMonths" + GetInstanceID() + "' style='width:70px;'></div>";
				s+="<div class='" + GetInstanceID() + "dropMenu' id='divYears" + GetInstanceID() + "' style='width:52px;'></div>";
                s += @"<script src='" + libjs + @"'></script>
                <table class='" + GetInstanceID() + @"mainTable' id='calendar" + GetInstanceID() + @"' cellpadding='7' onclick='" + GetInstanceID() + @"Class.keepCalendarOpen();'>
                <tr><td align='center' valign='top'><table border='0' width='150' cellpadding='0' cellspacing='0'>
                <tr class='" + GetInstanceID() + @"HeaderStyle'><td style='text-align:right;width:12px;'>
                <img src='" + back + @"' style='cursor:pointer;' onClick='" + GetInstanceID() + @"Class.monthBack();' />
                </td><td style='width:126px;'><div id='divHeader" + GetInstanceID() + @"'>";
				// The client script fills the header at run time; at design time the current month
				// name is written statically so the panel does not look empty.
				s+=(DesignMode?culture.DateTimeFormat.MonthNames[DateTime.Now.Month-1]:"");
				s+= @"</div></td>
                <td style='text-align:left;width:12px;'><img  src='" + forward + @"' style='cursor:pointer;' onClick='" + GetInstanceID() + @"Class.monthForward();'/>
                </td></tr><tr><td colspan='3' align='center'><div id='divDays" + GetInstanceID() + @"' style='font-size:x-small'></div>";
				s+="</td></tr></table></td></tr></table>";

				s+= "<input type='hidden' id='" + GetInstanceID() + "_dateValue'/>" ;
				
				// The leading empty string in months and the leading 0 in daysInMonth let month
				// numbers 1 to 12 index both arrays directly. The booleans are lower-cased into
				// JavaScript literals, and formatType is written as its enum name, DDMMYYYY or
				// MMDDYYYY.
				s+=@"
                <script>var months = new Array('',"+ GetMonths() +");var days = new Array(" + GetDaysOfTheWeek() + @");
                var daysInMonth = new Array(0,31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31);
                var divDays = document.getElementById('divDays" + GetInstanceID() + @"');
                var divHeader = document.getElementById('divHeader" + GetInstanceID() + @"');
                var upImage = '" + up + @"';
                var downImage = '" + down + @"';
                var " + GetInstanceID() + @"Class = new DateControl(divDays, divHeader, '" + GetInstanceID() + @"'," + DisplayWeekNumber.ToString().ToLower() + @", '" + defaultDisplayDate.Year + @"','" + defaultDisplayDate.Month + @"','" + defaultDisplayDate.Day + @"', " + showDefaultDate.ToString().ToLower() + @", '" + formatType + @"'," + hideCalendar.ToString().ToLower() + @",upImage,downImage);
                " + GetInstanceID() + @"Class.renderDays();</script>";
			}
            // Built here, after every property has been applied, so the styles match what was just
            // rendered.
            BuildStyleSheet();
            writer.Write(CSS);
            writer.Write(s);
		}

		/// <summary>
		/// Returns the cell holding the trigger image or button, followed by the markup that closes
		/// the table opened in RenderContents. JustCalendar and JustTextBox add no trigger, only
		/// the closing markup.
		/// </summary>
		protected string RendereCalendarType()
		{
			string addBuffer="</td><td valign=\"middle\">";
			
			// The icon URL is used both for the preload script and for the trigger image.
			string calendar = this.Page.ClientScript.GetWebResourceUrl(GetType(), "ObtaNia.CalendarIcon.gif");
			
            //preload the calendar image for quick display
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(string), "preloadImages", @"
                                            var cacheThis = new Image();
                                            cacheThis.src = '" + calendar + "';", true);
			
			// Image and button triggers all call the same per-instance toggleCalendarShow, so they
			// differ only in the element drawn.
			if (calendarType==eCalendarType.TextBoxAndImage)
				addBuffer+="<img src='"+ calendar + "' style='Cursor:pointer;' onClick=\"" + GetInstanceID() + "Class.toggleCalendarShow()\"></td>";
			else if (calendarType==eCalendarType.TextboxAndButton)
				addBuffer+="<input type='button' value='" + buttonText + "' onClick=\"" + GetInstanceID() + "Class.toggleCalendarShow()\"></td>";
			else if (calendarType==eCalendarType.JustImage)
				addBuffer+="<img src='"+ calendar + "' style='Cursor:pointer;' onClick=\"" + GetInstanceID() + "Class.toggleCalendarShow()\"></td>";
			else if (calendarType==eCalendarType.JustButton)
				addBuffer+="<input type='button' value='" + buttonText + "' onClick=\"" + GetInstanceID() + "Class.toggleCalendarShow()\"></td>";
			addBuffer+="</td></tr></table>";
			
			return addBuffer;
			
		}
		
		/// <summary>
		/// Builds a JavaScript argument list of twelve quoted month names from the current culture.
		/// For en-US without abbreviation, this gives "January","February",…,"December" with no
		/// trailing comma.
		/// </summary>
		protected string GetMonths(){
			string s = "";
			string s2="";
			// The culture's month arrays hold thirteen entries, so the loop stops at twelve to
			// skip the last one.
			for (int i=0;i<12;i++){
			    if (abbreviateMonths) s2=culture.DateTimeFormat.AbbreviatedMonthNames[i];
			    else s2=culture.DateTimeFormat.MonthNames[i];
			    s+="\"" + s2 + "\"";
				if (i!=11) s+=",";
			}
			return s;
		}
		
		/// <summary>
		/// Builds seven quoted single-letter day labels, starting at index 0, which .NET uses for
		/// Sunday. For en-US, this gives "S","M","T","W","T","F","S".
		/// </summary>
		protected string GetDaysOfTheWeek(){
		    string s = "";
			for (int i=0;i<7;i++){
			    // Only the first character of each abbreviated name is kept, upper-cased for the
			    // column headings.
			    s+="\"" + culture.DateTimeFormat.AbbreviatedDayNames[i][0].ToString().ToUpper() + "\"";
				if (i!=6) s+=",";
			}
			return s;
		}
		
		#region Properties

        /// <summary>
        /// The date format of the control
        /// </summary>
        [Bindable(true), 
        Category("Behavior"),
        DefaultValue(""),
        Description("The date format of the control")]
        public eFormatType FormatType
        {
            get
            {
                // Changing FormatType does not re-parse a Text already stored; it affects later
                // parses and the format sent to the client.
                return formatType;
            }
            set
            {
                formatType = value;
            }
        }
		
		//Selected Date in the control
        /// <summary>
        /// The default selected date
        /// </summary>
        [Bindable(true),
        Category("Behavior"),
        DefaultValue(""),
        Description("The default selected date")]
        public System.DateTime SelectedDate {
			// Casting a missing ViewState entry to DateTime throws, so the catch turns "never set"
			// into new DateTime(), which is DateTime.MinValue.
			get{try{return (DateTime) ViewState["SelectedDate"];} catch {
			    return new DateTime();
			};}
			// Assigning also moves defaultDisplayDate, so the calendar opens on the chosen date,
			// and it marks the date as valid for this request.
			set{validDateSelected=true;ViewState["SelectedDate"] = defaultDisplayDate = value;}
		}
		
        /// <summary>
        /// Gets/Sets the text
        /// </summary>
        [Bindable(true),
        Category("Behavior"),
        DefaultValue(""),
        Description("The text in the textbox")]
        public string Text {
			// Null means no text has been stored successfully; the Text setter stores only strings
			// that parse.
			get{return (ViewState["txtValue"] != null)?(string)ViewState["txtValue"]:null;}
			internal set{
				try{
					// The text must contain three slash-separated numbers. Under DDMMYYYY, piece 0
					// is the day and piece 1 the month; MMDDYYYY swaps them, and piece 2 is always
					// the year.
					string []str = value.Split('/');
					if (formatType==eFormatType.DDMMYYYY)
						ViewState["SelectedDate"] = new DateTime(int.Parse(str[2]), int.Parse(str[1]),int.Parse(str[0]));
					if (formatType==eFormatType.MMDDYYYY)
						ViewState["SelectedDate"] = new DateTime(int.Parse(str[2]), int.Parse(str[0]),int.Parse(str[1]));
                    // The date is stored before the text, so if parsing or the DateTime
                    // constructor fails, for example on month 13, neither entry changes.
                    ViewState["txtValue"] = value;
					showDefaultDate=false;
					validDateSelected=true;
				}catch{
                    // A null value, fewer than three pieces, non-numbers or an impossible date all
                    // land here. The previous text and date stay in ViewState and only the flags
                    // are reset.
                    showDefaultDate = true;
					validDateSelected=false;                    
				};
			}
		}
		
        /// <summary>
        /// Is the valid date selected
        /// </summary>
        [Bindable(false), 
        Category("Behavior"),
        DefaultValue("")]
        public bool ValidDateSelected {
			// Read-only; it reports what the Text or SelectedDate setter decided earlier in the
			// same request.
			get{return validDateSelected;}
		}

		#region Appearance
		
        /// <summary>
        /// The font of the header
        /// </summary>
        [Bindable(true), 
        Category("Appearance"), 
        Description("The font of the header")]
        public System.Web.UI.WebControls.FontInfo HeaderFont {
			// The constructor seeds this with the control's own Font object.
			get{return headerFont;}
			set{headerFont=value;}
		}

        /// <summary>
        /// The Background color of the header
        /// </summary>
		[Bindable(true), 
        Category("Appearance"),
        Description("The Background color of the header")]
        public System.Drawing.Color HeaderBackColor {
			get{return headerBackColor;}
			set{headerBackColor=value;}
		}

        /// <summary>
        /// The Background color of the calendar
        /// </summary>
        [Description("The Background color of the calendar"),
        Bindable(true),
        Category("Appearance")]
        public override System.Drawing.Color BackColor
        {
            get
            {
                // Overridden to use a private field, so the colour bypasses the base control style
                // and feeds only the generated CSS.
                return backColor;
            }
            set
            {
                backColor = value;
            }
        }
		
		/// <summary>
        /// The border color of an normal day
        /// </summary>
		[Bindable(true), 
        Category("Appearance"),
        Description("The border color of an normal day")]
        public System.Drawing.Color NormalDayColor {
			get{return normalDayColor;}
			set{normalDayColor=value;}
		}
		
        /// <summary>
        /// The Font Color for last month and next months day
        /// </summary>
        [Category("Appearance"),
        Bindable(true),
        Description("The Font Color for last month and next months day")]
        public System.Drawing.Color OtherMonthDayFontColor
        {
            get
            {
                return otherMonthDayFontColor;
            }
            set
            {
                otherMonthDayFontColor = value;
            }
        }
		
		#endregion

		#region Behaviour
		
        /// <summary>
        /// Display the today button
        /// </summary>
		[Bindable(true), 
        DefaultValue(false), 
        Category("Behavior"),
        Description("Display the today button")]
        public bool DisplayTodayButton {
			// There is no setter, so the value is always the field's initial value.
			get{return displayTodayButton;}			
		}
		
        /// <summary>
        /// Display the Date None button
        /// </summary>
		[Bindable(true), 
        DefaultValue(false), 
        Category("Behavior"),
        Description("Display the Date None button")]
        public bool DisplayNoneButton {
			get{return displayNoneButton;}
		}
		
        /// <summary>
        /// Display the wek number to the left of the calendar
        /// </summary>
		[Bindable(true), 
        DefaultValue(false), 
        Category("Behavior"),
        Description("Display the wek number to the left of the calendar")]
        public bool DisplayWeekNumber {
			// Sent to the client script as a lowercase boolean when rendering.
			get{return displayWeekNumber;}
			set{displayWeekNumber=value;}
		}
		
        /// <summary>
        /// The calendar type to display
        /// </summary>
        [Bindable(true), 
        DefaultValue(false), 
        Category("Behavior"),
        Description("The calendar type to display")]
        public eCalendarType CalendarType {
			get{return calendarType;}
			// Read by BuildStyleSheet, RenderContents and RendereCalendarType at render time, so
			// it must be set before rendering.
			set{calendarType=value;}
		}

        /// <summary>
        /// The text to display on the button
        /// </summary>
        [Bindable(true), 
        DefaultValue("Select"),
        Category("Appearance"),
        Description("The text to display on the button")]
        public string ButtonText {
			get{return buttonText;}
			// Written into the trigger button's value attribute when CalendarType is
			// TextboxAndButton or JustButton.
			set{buttonText=value;}
		}
		
        /// <summary>
        /// Enable the user to enter their own values
        /// </summary>
		[Bindable(true), 
        DefaultValue(true), 
        Category("Behavior"),
        Description("Enable the user to enter their own values")]
        public bool EnableTextBox {
			get{return enableTextBox;}
			// When false, the input is rendered read-only, so users can only pick dates from the
			// calendar.
			set{enableTextBox=value;}
		}
		
        /// <summary>
        /// Abbreviate the calendar months to the first three letters
        /// </summary>
		[Bindable(true), 
        DefaultValue(false), 
        Category("Appearance"),
        Description("Abbreviate the calendar months to the first three letters")]
        public bool AbbreviateMonths {
			get{return abbreviateMonths;}
			// Switches GetMonths between the culture's full and abbreviated month names.
			set{abbreviateMonths=value;}
		}

        /// <summary>
        /// Set the culture of the control
        /// </summary>
        [Bindable(true), 
        Category("Behavior"),
        Description("Culture")]
        public string CultureName
        {
            get
            {
                return cultureName;
            }

            set
            {
                // GetCultureInfo throws for an unknown name before cultureName is assigned, so the
                // two fields never disagree.
                culture = System.Globalization.CultureInfo.GetCultureInfo(value);
                cultureName = value;
            }
        }

		#endregion

		#endregion

        #region Events
        #endregion

        #region interface implementation
        /// <summary>
        /// The posted value for this key is the text input, whose name is UniqueID. It goes through
        /// the Text setter, so an unparseable value is ignored rather than thrown.
        /// </summary>
        public virtual bool LoadPostData(string PostDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            Text = postCollection[PostDataKey];
            // Returning false tells the page not to call RaisePostDataChangedEvent for this
            // control.
            return false;
        }

        public virtual void RaisePostDataChangedEvent()
        {
        }

        /// <summary>
        /// UniqueID values such as "ctl00$Main$Date1" become "ctl00aMainaDate1", which is usable
        /// inside JavaScript identifiers, CSS class names and element ids.
        /// </summary>
        string GetInstanceID()
        {
            return this.UniqueID.Replace("$", "a");
        }
        #endregion
	}
}
