// A stand-in for the game's online score board: prints each score posted to a local address.
using System.Net;
using System.Web;

public static class ScoreBoard {
    public static void Start(string url) {
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(() => {
            while (true) {
                var context = listener.GetContext();
                var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                Console.WriteLine("score board: " + form["name"] + " " + form["time"]);
                context.Response.Close();
            }
        });
    }
}
