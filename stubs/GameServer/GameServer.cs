// Stand-in for the game's PHP servers (account, ranking, month's cube, statistics and rewards pages), served on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServerStub;

public record Usuario(string Nombre, string Contra, string Correo, int Id);
public record UsuarioRewards(string Nick, string IdInterno, int Nivel);
public record App(string Nombre, string Descripcion, string Imagen, string Enlace, string Paquete);

public class GameServer
{
    // A stone, the player block on it and the goal three blocks away (blocks 2 units apart): "kind|x|y|z|" per block.
    public const string NivelBase = "1|0|0|0|0|0|2|0|2|0|2|6|";
    // A 1x1 white PNG.
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC");

    public readonly List<Usuario> Usuarios = new();
    public readonly Dictionary<int, string> Ranking = new();
    public readonly Dictionary<string, UsuarioRewards> Rewards = new();
    public readonly Dictionary<int, int> Estadisticas = new();
    public readonly List<App> Apps = new()
    {
        new("Bloques", "Puzle de bloques", "http://gamebackend.example/rewards/img/1.png", "http://store.example/app/bloques", "com.example.bloques"),
        new("Colores", "Puzle de colores", "http://gamebackend.example/rewards/img/2.png", "http://store.example/app/colores", "com.example.colores"),
    };
    public string CuboMes = NivelBase, Reto = NivelBase;
    public Dictionary<string, string> UltimoCorreo;
    public string Address { get; private set; }

    readonly object gate = new();
    TcpListener tcp;

    public static GameServer Start(int port = 0)
    {
        var s = new GameServer { tcp = new TcpListener(IPAddress.Loopback, port) };
        s.tcp.Start();
        s.Address = "http://127.0.0.1:" + ((IPEndPoint)s.tcp.LocalEndpoint).Port;
        new Thread(s.Bucle) { IsBackground = true }.Start();
        return s;
    }

    public void Stop() => tcp.Stop();

    public static void Main(string[] args)
    {
        var s = Start(args.Length > 0 ? int.Parse(args[0]) : 5080);
        Console.WriteLine(s.Address);
        Thread.Sleep(Timeout.Infinite);
    }

    public int AddUser(string name, string pass, string mail)
    {
        lock (gate)
        {
            var u = new Usuario(name, pass, mail, Usuarios.Count + 1);
            Usuarios.Add(u);
            return u.Id;
        }
    }

    void Bucle()
    {
        while (true)
        {
            TcpClient c;
            try { c = tcp.AcceptTcpClient(); } catch (Exception) { return; }
            ThreadPool.QueueUserWorkItem(_ => Atender(c));
        }
    }

    // One GET per connection: the request line's target is read, the headers skipped, the answer sent and the connection closed.
    void Atender(TcpClient c)
    {
        using (c)
            try
            {
                var flujo = c.GetStream();
                var lector = new StreamReader(flujo, Encoding.ASCII);
                string[] linea = (lector.ReadLine() ?? "").Split(' ');
                // Only the request line and headers are read. The method in linea[0] is never
                // checked and a body is never read, so POSTed form fields would not reach Pagina,
                // whereas a PHP page gets them in $_POST.
                while (!string.IsNullOrEmpty(lector.ReadLine())) { }
                string[] partes = (linea.Length > 1 ? linea[1] : "/").Split('?', 2);
                string ruta = Uri.UnescapeDataString(partes[0]);
                bool rewards = ruta.Contains("/rewards/", StringComparison.OrdinalIgnoreCase);
                var q = new Dictionary<string, string>();
                if (partes.Length > 1)
                    foreach (string par in partes[1].Split('&'))
                    {
                        string[] kv = par.Split('=', 2);
                        q[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
                    }
                string archivo = ruta[(ruta.LastIndexOf('/') + 1)..], estado = "200 OK", tipo = "text/plain; charset=utf-8";
                byte[] cuerpo;
                if (rewards && archivo.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
                {
                    cuerpo = Png;
                    tipo = "image/png";
                }
                else
                {
                    string texto;
                    lock (gate) texto = Pagina(rewards, archivo, q);
                    if (texto == null) { estado = "404 Not Found"; texto = "400"; }
                    cuerpo = Encoding.UTF8.GetBytes(texto);
                }
                flujo.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 {estado}\r\nContent-Type: {tipo}\r\nContent-Length: {cuerpo.Length}\r\nConnection: close\r\n\r\n"));
                flujo.Write(cuerpo);
            }
            catch (Exception) { }
    }

    string Pagina(bool rewards, string archivo, Dictionary<string, string> q)
    {
        string Q(string k) => q.GetValueOrDefault(k, "");
        if (rewards)
            switch (archivo)
            {
                case "check.php": return Rewards.ContainsKey(Q("id")) ? "200" : "404";
                case "registro.php":
                    string id = Q("idfb").Trim();
                    if (id == "" || id == "NULL") id = Q("idgoogle").Trim();
                    Rewards[id] = new UsuarioRewards(Q("nickname").Trim(), Q("idprisalia"), 1);
                    return "201";
                case "login.php": return Rewards.TryGetValue(Q("id"), out var r) ? r.Nick + "|" + r.IdInterno : "404";
                case "datos.php":
                    var d = Rewards.Values.FirstOrDefault(x => x.IdInterno == Q("uss"));
                    return d == null ? "404" : d.Nivel.ToString();
                case "appinfo.php":
                    return Apps.Count + "|" + string.Concat(Apps.Select(a => $"{a.Nombre}|{a.Descripcion}|{a.Imagen}|{a.Enlace}|{a.Paquete}|"));
                default: return null;
            }
        Usuario u;
        switch (archivo)
        {
            case "Conexion.php": return "200";
            case "tiempoOnline.php": return DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
            case "login.php": return Usuarios.Any(x => x.Nombre == Q("uss") && x.Contra == Q("pss")) ? "200" : "401";
            case "datos.php":
                u = Usuarios.Find(x => x.Nombre == Q("uss"));
                return u == null ? "401" : $"{u.Nombre}|{u.Id}|{u.Correo}";
            case "registro.php":
                if (Usuarios.Any(x => x.Nombre == Q("uss"))) return "402";
                AddUser(Q("uss"), Q("pss"), Q("correo"));
                return "201";
            case "comprobarDatos.php":
                u = Usuarios.Find(x => string.Equals(x.Correo, Q("correo"), StringComparison.OrdinalIgnoreCase));
                return u == null ? "201" : $"402|{u.Contra}|{u.Nombre}";
            case "index.php":
                UltimoCorreo = new Dictionary<string, string>(q);
                return "200";
            case "ranking.php":
                return string.Concat(Ranking.OrderBy(e => Milis(e.Value))
                    .Select(e => (Usuarios.Find(x => x.Id == e.Key)?.Nombre ?? e.Key.ToString()) + "|" + e.Value + "|"));
            case "SubirRecord.php":
                if (!int.TryParse(Q("iduser"), out int iu)) return "400";
                bool nuevo = !Ranking.TryGetValue(iu, out var viejo);
                if (nuevo || Milis(Q("scoreuser")) < Milis(viejo)) Ranking[iu] = Q("scoreuser");
                return nuevo ? "203" : "202";
            case "bloqueMes.php": return CuboMes;
            case "CargarLevelOnline.php": return Reto;
            case "actualizarCuboMes.php":
                CuboMes = Q("datoslvl");
                return "202";
            case "recopilaDatos.php":
                if (!int.TryParse(Q("actualizar"), out int n)) return "400";
                Estadisticas[n] = Estadisticas.GetValueOrDefault(n) + 1;
                return "200";
            default: return null;
        }
    }

    // "mm:ss:ms" as milliseconds, for ordering times; anything else sorts last.
    static long Milis(string t)
    {
        string[] p = t.Split(':');
        return p.Length == 3 && int.TryParse(p[0], out int m) && int.TryParse(p[1], out int s) && int.TryParse(p[2], out int ms)
            ? (m * 60 + s) * 1000L + ms : long.MaxValue;
    }
}
