// Stand-in for the host catalogue's schema-provider assemblies (SchemaProviderCommon and
// SchemaProviderDefinitions), which cannot be had here. src/MimdSchema.cs imports both
// namespaces and calls nothing in them, so they are declared empty.

namespace SchemaProviderCommon
{
}

namespace SchemaProviderDefinitions
{
}
