using System;

// The start: builds the scenes, then reads one command a line (see README) until quit or the end of input.
Host.Start();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (line.Trim().Length > 0)
        Console.WriteLine(Host.Do(line));
}
