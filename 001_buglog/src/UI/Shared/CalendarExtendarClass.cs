// The pages' date-picker fields (…CalendarExtender, …CalenderExtender) are typed
// CalendarExtendarClass: that is the toolkit's calendar extender under another name.
global using CalendarExtendarClass = AjaxControlToolkit.CalendarExtender;
