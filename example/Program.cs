// The start: does the host's part that Unity would do (filled in stage 3).
System.Console.WriteLine("pony game example");
