using System;
using DataNortevia;

// Rebuilds a message from the JSON text given as the argument and prints its type and JSON.
class Program
{
    static int Main(string[] args)
    {
        try
        {
            Message message = Handler.GetMessage(args[0]);
            Console.WriteLine(message.GetType().Name);
            Console.WriteLine(Handler.GetJson(message));
            return 0;
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            return 1;
        }
    }
}
