// Placeholder until the start is written.
public static class Program { public static void Main (string[] args) { } }
