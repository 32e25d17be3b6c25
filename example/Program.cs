// The library's short example: one instance that holds all extensions.
using System;
using SyreRio.Extensions;
using SyreRio.Extensions.Enums;

SyreRioExtensions.Initializer();
var extensions = SyreRioExtensions.Instance;

var copy = new Person();
// The ref lets the copy method hand back another object (the tests show Json making a new one),
// while Property fills the Person already in copy.
extensions.CopyClass.CopyObject(new Person { Name = "Ala", Age = 30 }, ref copy, CopyObjectMethod.Property);
Console.WriteLine($"copy: {copy.Name}, {copy.Age}");

extensions.CryptographySimple.Init("pass phrase", "salt value");
var secret = extensions.CryptographySimple.Encrypt("a secret text");
Console.WriteLine($"encrypted: {secret}, decrypted: {extensions.CryptographySimple.Decrypt(secret)}");

// Zip gives raw bytes, and the string Unzip expects Base64 text, so the bytes are encoded here
// before being passed back.
var zipped = Convert.ToBase64String(extensions.ZipCompression.Zip("text, text, text, text"));
Console.WriteLine($"zipped: {zipped}, unzipped: {extensions.ZipCompression.Unzip(zipped)}");

var text = extensions.BinarySerializer.SerializeToString(copy);
Console.WriteLine($"serialized: {text}, back: {extensions.BinarySerializer.DeserializeFromString<Person>(text).Name}");

Console.WriteLine($"numeric: {extensions.Numeric.ConvertToInt("42")}, {extensions.Numeric.ConvertToDouble("2.5")}");

// ExecuteCommand returns a task, and Result blocks until the command's output is ready.
Console.Write("cmd: " + extensions.WindowsCMD.ExecuteCommand("echo hello").Result);

class Person
{
    public string Name { get; set; }
    public int Age { get; set; }
}
