#:project ../src
using IcqSharp.Packets;

// Plays the server's part: the frames it sends are one line of hex on standard input.
var output = new MemoryStream();
var session = new Session(new MemoryStream(Convert.FromHexString(Console.ReadLine()!)), output);
session.ContactList.YouWereAdded += contact => Console.WriteLine($"added by {contact.Uid}");
session.Send(new CliSsiRequest());
while (session.Receive()) ;
Console.WriteLine(Convert.ToHexString(output.ToArray()));
