#:project ../Social/Social.csproj
#:property PublishAot=false
// Prints the time server's Unix time; the .NET proxy setting (http_proxy) points it at the TimeServer stand-in.
System.Console.WriteLine(await Social.SocialUser.GetUnixTimeServer());
