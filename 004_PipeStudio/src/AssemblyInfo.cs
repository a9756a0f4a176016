using System.Reflection;

// Le informazioni generali relative a un assembly sono controllabili tramite il seguente
// set di attributi. Modificare i valori di questi attributi per modificare le informazioni
// associate a un assembly.

[assembly: AssemblyTitle("FA Studio")]
