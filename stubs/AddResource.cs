// Stand-in tool: copies an assembly with one embedded resource added (used by system-data.sh).
// Usage: mono AddResource.exe <assembly in> <resource name> <resource file> <assembly out>
using System.IO;
using Mono.Cecil;

static class AddResource
{
    static void Main(string[] args)
    {
        AssemblyDefinition assembly = AssemblyDefinition.ReadAssembly(args[0]);
        assembly.MainModule.Resources.Add(
            new EmbeddedResource(args[1], ManifestResourceAttributes.Public, File.ReadAllBytes(args[2])));
        assembly.Write(args[3]);
    }
}
