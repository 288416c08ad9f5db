// Classes that the testing part already holds and that buglog uses as they are.
global using ExcelColumn = testing.ExcelColumn;
global using ExportData = testing.ExportData;
global using SignInState = testing.SignInState;
global using IThemeButton = testing.UI.IThemeButton;
global using ThemeButton = testing.UI.ThemeButton;
global using Footer = testing.UI.Footer;
global using FvLlsHyperLink = testing.UI.FvLlsHyperLink;
