using Ixdatec.Viva.Controls;
using Ixdatec.Viva.Droid;
using Ixdatec.Viva.Droid.Renderers;
using Xamarin.Forms;

[assembly: Dependency(typeof(Environment_Android))]
[assembly: Dependency(typeof(Localize))]
[assembly: Dependency(typeof(Version))]
[assembly: ExportRenderer(typeof(ExtendedMap), typeof(ExtendedMapRenderer))]
[assembly: ExportRenderer(typeof(Label), typeof(DpLabelRenderer))]
[assembly: ExportRenderer(typeof(Button), typeof(DpButtonRenderer))]
[assembly: ExportRenderer(typeof(Picker), typeof(CustomPickerRenderer))]
