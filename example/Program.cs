using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The host's part: registers the scenes, loads scene 0, shows its first frame and plays one command a line.
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.Load(0);
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Run(line);
            if (output != null) Console.WriteLine(output);
        }
    }

    // tap NAME METHOD [INT] | move NAME X Y Z | frames N | show NAME; returns what to print, if anything.
    public static string Run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return null;
        if (w[0] == "frames" && w.Length == 2 && int.TryParse(w[1], out int n))
        {
            for (int i = 0; i < n; i++) Host.Frame();
            return null;
        }
        GameObject go = w.Length > 1 ? Host.Find(w[1]) : null;
        if (go == null) return "error: no object in: " + line;
        if (w[0] == "show") return Show(go);
        if (!go.activeInHierarchy) return "error: " + w[1] + " is not active";
        if (w[0] == "move" && w.Length == 5)
        {
            float[] v = w.Skip(2).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            go.transform.position = new Vector3(v[0], v[1], v[2]);
            return null;
        }
        if (w[0] == "tap" && w.Length >= 3)
        {
            object[] args = w.Skip(3).Select(s => (object)int.Parse(s)).ToArray();
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo method = b.GetType().GetMethods().FirstOrDefault(m => m.Name == w[2] && m.GetParameters().Length == args.Length);
                if (method == null) continue;
                method.Invoke(b, args.Select((a, i) => Convert.ChangeType(a, method.GetParameters()[i].ParameterType)).ToArray());
                return null;
            }
            return "error: " + w[1] + " has no " + w[2];
        }
        return "error: unknown command: " + line;
    }

    static string Show(GameObject go)
    {
        string shown = go.name + (go.activeInHierarchy ? " active " : " inactive ") + go.transform.position;
        if (go.GetComponent<Text>()) shown += " text \"" + go.GetComponent<Text>().text + "\"";
        if (go.GetComponent<Image>()) shown += " fill " + go.GetComponent<Image>().fillAmount + " sprite " + go.GetComponent<Image>().sprite?.name;
        return shown;
    }
}
