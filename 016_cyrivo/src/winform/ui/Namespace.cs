// Namespace imported by the help page without a type of its own yet: declared so the using resolves.
namespace cyrivo.winform.ui { }
