// Stands in for the Fluent ribbon library's XAML namespaces and theme lookup.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:fluent-ribbon", "Fluent")]
[assembly: XmlnsDefinition("http://schemas.fluent.com/2008/ribbon", "Fluent")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
