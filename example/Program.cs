// The start: builds the named scene (Lobby, Play or PlayTimeAttack) and plays it from the commands
// typed on standard input, one a line, as README.md lists them.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    public static void Main(string[] args)
    {
        // With no argument the Lobby scene is built. An unknown scene name makes Scenes.Build
        // throw ArgumentException, which is printed here and ends the program before any command
        // is read.
        try
        {
            Scenes.Start(args.Length > 0 ? args[0] : "Lobby");
        }
        catch (ArgumentException e)
        {
            Console.WriteLine("error " + e.Message);
            return;
        }
        // Each input line is one command, and commands run in order until standard input ends.
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    public static void Command(string line)
    {
        // Runs of spaces collapse, so a blank line does nothing and extra spaces between words are
        // harmless.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                // Time advances in whole sixtieths of a second: wait 0.5 runs 30 frames, and wait
                // 0.01 rounds 0.6 up to 1 frame.
                case "wait": EngineLoop.Run(Number(words[1])); break;
                case "press": Press(Find(words[1]), words[2], words.Skip(3).ToArray()); break;
                case "put": Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), 0f); break;
                case "set":
                    // Only public DataManager fields can be set, and values parse with the
                    // invariant culture, so set gold 500 stores 500 and a decimal needs a dot. A
                    // field type that strings cannot convert to fails with InvalidCastException.
                    FieldInfo field = typeof(DataManager).GetField(words[1]) ?? throw new ArgumentException("no field " + words[1]);
                    field.SetValue(DataManager.Instance, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    foreach (string name in words.Skip(1))
                    {
                        // Members include properties such as HumanCount. When the first member
                        // with the name is neither a field nor a property, the cast below throws
                        // InvalidCastException, which becomes an error line.
                        MemberInfo member = typeof(DataManager).GetMember(name).FirstOrDefault() ?? throw new ArgumentException("no field " + name);
                        object value = member is FieldInfo f ? f.GetValue(DataManager.Instance) : ((PropertyInfo)member).GetValue(DataManager.Instance);
                        EngineLoop.Print(name + " = " + Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                    break;
                default: throw new ArgumentException("no command " + words[0]);
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException || e is TargetInvocationException)
        {
            // Missing words surface as IndexOutOfRangeException and bad numbers as
            // FormatException. A throw inside a pressed method arrives wrapped in
            // TargetInvocationException, so its inner message is printed. Other exception types
            // are not caught here.
            EngineLoop.Print("error " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>
    /// Always parses with a dot as the decimal point, whatever the machine's culture.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    /// <summary>A scene object by its name, else the first that holds a script of that class.</summary>
    static GameObject Find(string name)
    {
        // Lookup by name comes first, so an object named like a class wins. Prefabs are out of the
        // scene list and cannot be found either way.
        return EngineLoop.Find(name)
            ?? EngineLoop.Objects.FirstOrDefault(o => o.GetComponents<Component>().Any(c => c.GetType().Name == name))
            ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>Calls a public method of the object or one of its components; two numbers make a
    /// Vector2.</summary>
    static void Press(GameObject obj, string methodName, string[] args)
    {
        // The GameObject's own methods are tried before each component's, and only the first
        // method whose parameters fit the words is invoked.
        foreach (object target in new object[] { obj }.Concat(obj.GetComponents<Component>()))
        {
            foreach (MethodInfo method in target.GetType().GetMethods().Where(m => m.Name == methodName))
            {
                ParameterInfo[] parameters = method.GetParameters();
                object[] values;
                // For example, press NAME M 1 2, where M takes a single Vector2, passes Vector2(1,
                // 2). Otherwise the word count must equal the parameter count, and each word is
                // converted to its parameter's type.
                if (parameters.Length == 1 && parameters[0].ParameterType == typeof(Vector2) && args.Length == 2)
                    values = new object[] { new Vector2(Number(args[0]), Number(args[1])) };
                else if (parameters.Length == args.Length)
                    values = parameters.Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                else continue;
                method.Invoke(target, values);
                return;
            }
        }
        throw new ArgumentException("no method " + methodName + " on " + obj.name);
    }
}
