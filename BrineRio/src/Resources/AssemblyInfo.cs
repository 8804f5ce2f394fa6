// ASP.NET compiles web/App_GlobalResources into its own Resources.* classes, and Mono treats a clash with a public
// type of a bin assembly as an error: the copies here stay internal, shared with the admin assembly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BrineRio.Admin")]
