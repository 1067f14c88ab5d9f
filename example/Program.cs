using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: loads the intro, runs the player loop until the main menu is up, then
/// reads typed clicks from standard input, one a line: the name of a public method of a component
/// in the scene and an optional argument (`ChangeState SelectAircraft`, `SetGraphicsQuality 3`).
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Intro");
        for (int i = 0; i < 60 * 60 && SceneManager.GetActiveScene().name == "Intro"; i++) Host.Frame();
        Host.Run(4f);
        ShowTexts();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            if (Click(line)) Host.Run(5f);
            ShowTexts();
        }
        Application.Quit();
    }

    /// <summary>Calls the named public method of the first component in the scene that has it, as its UI button would.</summary>
    public static bool Click(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        int count = words.Length - 1;
        foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo m = b.GetType().GetMethods().FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == count);
            if (m == null) continue;
            try
            {
                m.Invoke(b, m.GetParameters().Select(p => Convert.ChangeType(words[1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
            }
            catch (FormatException)
            {
                Console.WriteLine(words[0] + " takes a " + m.GetParameters()[0].ParameterType.Name + ", not \"" + words[1] + "\".");
                return false;
            }
            return true;
        }
        Console.WriteLine("No component in the scene has a public method " + words[0] + (count == 0 ? "()." : " with one argument."));
        return false;
    }

    static void ShowTexts()
    {
        Console.WriteLine("--- " + SceneManager.GetActiveScene().name + " ---");
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text.Length > 0))
            Console.WriteLine("[" + t.gameObject.name + "] " + Regex.Replace(t.text, "<[^>]*>", "").Replace("\n", " | "));
    }
}
