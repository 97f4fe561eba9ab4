using System;
using System.Threading.Tasks;
using Social;

// Logs in on the site given as the first argument and prints the account's name and id,
// or the SocialException's code and message (while the build is not activated: code 17).
class Program
{
    static async Task<int> Main(string[] args)
    {
        Instagram.Host = args[0].TrimEnd('/');
        try
        {
            var data = new CreateData { Login = args[1], Password = args[2], UserAgent = "Mozilla/5.0" };
            Instagram user = await SocialUser.Create<Instagram>(data, (url, type) => Task.FromResult(""));
            Console.WriteLine($"{user.Username} {user.Id}");
            return 0;
        }
        catch (SocialException e)
        {
            Console.WriteLine($"{e.ErrorCod}: {e.Message}");
            return 1;
        }
    }
}
