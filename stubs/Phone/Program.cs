// Stand-in for the phone: starts the app (offline when the first argument is "offline") and takes
// the user's typed commands, one a line, until "quit" or the end of input.
using System;
using System.Linq;

var phone = new Phone(Console.Out, !args.Contains("offline"));
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    phone.Do(line);
}
