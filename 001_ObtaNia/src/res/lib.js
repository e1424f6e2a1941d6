// Client script of DaintyDate, embedded as ObtaNia.lib.js. The control writes the page globals
// months (months[1] is the first month), days (Sunday first) and daysInMonth (1-based, February
// as 28), and one DateControl per control, named <id>Class. Class names are prefixed with <id>.
// Each control rewrites months and days in its own culture, so a DateControl keeps the ones it
// was built with.
function DateControl(divDays, divHeader, id, displayWeekNumber, year, month, day, showDefaultDate, formatType, hideCalendar, upImage, downImage) {
    var self = this;
    this.divDays = divDays;
    this.divHeader = divHeader;
    this.id = id;
    this.months = months;
    this.days = days;
    this.displayWeekNumber = displayWeekNumber;
    this.year = parseInt(year, 10);
    this.month = parseInt(month, 10);
    this.selected = [this.year, this.month, parseInt(day, 10)];
    this.formatType = formatType;
    this.hideCalendar = hideCalendar;
    this.upImage = upImage;
    this.downImage = downImage;
    this.txt = document.getElementById('txt' + id);
    this.calendar = document.getElementById('calendar' + id);
    this.divMonths = document.getElementById('divMonths' + id);
    this.divYears = document.getElementById('divYears' + id);
    this.keepOpen = false;
    if (showDefaultDate) this.txt.value = this.format(this.selected);
    else this.readText();
    // The menus lie outside the calendar table, so a click in them keeps the calendar open too.
    this.divMonths.onclick = this.divYears.onclick = function () { self.keepCalendarOpen(); };
    // Any other click closes the menus, and the popup unless it is a JustCalendar.
    document.addEventListener('click', function () {
        if (!self.keepOpen) {
            self.hideMenus();
            if (self.hideCalendar) self.calendar.style.visibility = 'hidden';
        }
        self.keepOpen = false;
    }, false);
}

DateControl.prototype.daysIn = function (y, m) {
    return daysInMonth[m] + (m == 2 && (y % 4 == 0 && y % 100 != 0 || y % 400 == 0) ? 1 : 0);
};

// [year, month, day] as dd/mm/yyyy or mm/dd/yyyy, the text DaintyDate parses on post-back.
DateControl.prototype.format = function (d) {
    var dd = (d[2] < 10 ? '0' : '') + d[2], mm = (d[1] < 10 ? '0' : '') + d[1];
    return (this.formatType == 'DDMMYYYY' ? dd + '/' + mm : mm + '/' + dd) + '/' + d[0];
};

// A date in the text box, written in the format, becomes the selected and shown date.
DateControl.prototype.readText = function () {
    var p = this.txt.value.split('/'), dm = this.formatType == 'DDMMYYYY' ? [0, 1] : [1, 0];
    var y = parseInt(p[2], 10), m = parseInt(p[dm[1]], 10), d = parseInt(p[dm[0]], 10);
    if (p.length != 3 || !(y > 0 && m >= 1 && m <= 12 && d >= 1 && d <= this.daysIn(y, m))) return;
    this.selected = [y, m, d];
    this.year = y;
    this.month = m;
};

// ISO week number of the Thursday in the Sunday-first row starting at y-m-d.
DateControl.prototype.weekNumber = function (y, m, d) {
    var t = new Date(y, m - 1, d + 4);
    return Math.floor(Math.round((t - new Date(t.getFullYear(), 0, 1)) / 864e5) / 7) + 1;
};

DateControl.prototype.renderDays = function () {
    var id = this.id, y = this.year, m = this.month, s = this.selected, i, n, cy, cm, cls;
    var first = new Date(y, m - 1, 1).getDay(), len = this.daysIn(y, m);
    var prev = this.daysIn(m == 1 ? y - 1 : y, m == 1 ? 12 : m - 1);
    var h = '<table cellpadding="0" cellspacing="1"><tr>';
    if (this.displayWeekNumber) h += '<td class="' + id + 'dayMn ' + id + 'weekNumber"></td>';
    for (i = 0; i < 7; i++) h += '<td class="' + id + 'dayMn">' + this.days[i] + '</td>';
    h += '</tr>';
    // Six weeks from the Sunday on or before the 1st; days of the months around are dimmed.
    for (i = 0; i < 42; i++) {
        n = i - first + 1; cy = y; cm = m; cls = 'day';
        if (n < 1) { n += prev; cm--; cls = 'dim'; }
        else if (n > len) { n -= len; cm++; cls = 'dim'; }
        if (cm < 1) { cm = 12; cy--; } else if (cm > 12) { cm = 1; cy++; }
        if (i % 7 == 0) {
            h += '<tr>';
            if (this.displayWeekNumber) h += '<td class="' + id + 'day ' + id + 'weekNumber">' + this.weekNumber(cy, cm, n) + '</td>';
        }
        h += '<td class="' + id + (cy == s[0] && cm == s[1] && n == s[2] ? 'selectedDayCell ' : 'normalDayCell ') + id + cls +
            '" onclick="' + id + 'Class.selectDay(' + cy + ',' + cm + ',' + n + ')">' + n + '</td>';
        if (i % 7 == 6) h += '</tr>';
    }
    this.divDays.innerHTML = h + '</table>';
    this.divHeader.innerHTML = '<span class="' + id + 'header" style="cursor:pointer" onclick="' + id + 'Class.showMonths(this)">' + this.months[m] +
        '</span> <span class="' + id + 'header" style="cursor:pointer" onclick="' + id + 'Class.showYears(this)">' + y + '</span>';
};

DateControl.prototype.monthBack = function () {
    if (--this.month < 1) { this.month = 12; this.year--; }
    this.hideMenus();
    this.renderDays();
};

DateControl.prototype.monthForward = function () {
    if (++this.month > 12) { this.month = 1; this.year++; }
    this.hideMenus();
    this.renderDays();
};

DateControl.prototype.selectDay = function (y, m, d) {
    this.selected = [y, m, d];
    this.year = y;
    this.month = m;
    this.txt.value = this.format(this.selected);
    this.hideMenus();
    if (this.hideCalendar) this.calendar.style.visibility = 'hidden';
    else this.renderDays();
};

DateControl.prototype.toggleCalendarShow = function () {
    this.keepCalendarOpen();
    this.hideMenus();
    if (this.calendar.style.visibility == 'visible') { this.calendar.style.visibility = 'hidden'; return; }
    this.readText();
    this.renderDays();
    this.calendar.style.visibility = 'visible';
};

// Called by clicks inside the calendar, so the document's click handler leaves it open.
DateControl.prototype.keepCalendarOpen = function () {
    this.keepOpen = true;
};

DateControl.prototype.hideMenus = function () {
    this.divMonths.style.visibility = this.divYears.style.visibility = 'hidden';
};

DateControl.prototype.menuItem = function (call, text) {
    var id = this.id;
    return '<div class="' + id + 'mOverHighlight" onmouseover="this.className=\'' + id + 'mOverHighlightHover\'" onmouseout="this.className=\'' +
        id + 'mOverHighlight\'" onclick="' + id + 'Class.' + call + '">' + text + '</div>';
};

// Shows a menu just below el, or hides it when it is already open.
DateControl.prototype.showMenu = function (menu, el) {
    var open = menu.style.visibility == 'visible', a, b;
    this.hideMenus();
    if (open) return;
    menu.style.left = menu.style.top = '0px';
    a = el.getBoundingClientRect();
    b = menu.getBoundingClientRect();
    menu.style.left = Math.round(a.left - b.left) + 'px';
    menu.style.top = Math.round(a.bottom - b.top) + 'px';
    menu.style.visibility = 'visible';
};

DateControl.prototype.showMonths = function (el) {
    var h = '', i;
    for (i = 1; i <= 12; i++) h += this.menuItem('pickMonth(' + i + ')', this.months[i]);
    this.divMonths.innerHTML = h;
    this.showMenu(this.divMonths, el);
};

DateControl.prototype.showYears = function (el) {
    this.firstYear = this.year - 4;
    this.fillYears();
    this.showMenu(this.divYears, el);
};

// Ten years, with the up and down images scrolling the list by five.
DateControl.prototype.fillYears = function () {
    var id = this.id, h = '', y, arrow = '<div style="text-align:center;cursor:pointer" onclick="' + id + 'Class.scrollYears(';
    for (y = this.firstYear; y < this.firstYear + 10; y++) h += this.menuItem('pickYear(' + y + ')', y);
    this.divYears.innerHTML = arrow + '-5)"><img src="' + this.upImage + '"></div>' + h + arrow + '5)"><img src="' + this.downImage + '"></div>';
};

DateControl.prototype.scrollYears = function (n) {
    this.firstYear += n;
    this.fillYears();
};

DateControl.prototype.pickMonth = function (m) {
    this.month = m;
    this.hideMenus();
    this.renderDays();
};

DateControl.prototype.pickYear = function (y) {
    this.year = y;
    this.hideMenus();
    this.renderDays();
};
