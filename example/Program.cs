// The start: does the host engine's part. Builds the two scenes in code (Scenes.cs), registers
// them with the engine stand-in, loads the Main Menu, then runs the commands read from standard
// input, as Unity's player loop, UI events and input would (README.md lists them).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static partial class Program {

	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static void Main() {
		Start();
		for (string line; (line = Console.ReadLine()) != null;) Execute(line);
	}

	public static void Start() {
		if (Engine.scenes.Count == 0) {
			Engine.Register("Main Menu", BuildMainMenu);
			Engine.Register("Gameplay", BuildGameplay);
		}
		Application.LoadLevel("Main Menu");
	}

	// One command; a "quoted arg" may hold spaces. What goes wrong prints one line.
	public static void Execute(string line) {
		string[] a = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
		if (a.Length == 0) return;
		try {
			switch (a[0]) {
				case "step":
					for (int i = a.Length > 1 ? int.Parse(a[1]) : 1; i > 0; i--) Engine.Step(0.02f);
					break;
				case "load":
					if (int.TryParse(a[1], out int index)) Application.LoadLevel(index);
					else Application.LoadLevel(a[1]);
					break;
				case "pref":
					if (a.Length > 2) PlayerPrefs.SetInt(a[1], int.Parse(a[2]));
					else Console.WriteLine(a[1] + " = " + PlayerPrefs.GetInt(a[1]));
					break;
				case "active":
					if (a.Length > 2) Find(a[1]).SetActive(bool.Parse(a[2]));
					else Console.WriteLine(a[1] + " active = " + Find(a[1]).activeSelf);
					break;
				case "call":
					Call(Component(a[1], a[2]), a[3], a.Skip(4).ToArray());
					break;
				case "set":
					Component target = Component(a[1], a[2]);
					FieldInfo field = Field(target, a[3]);
					field.SetValue(target, Parse(a[4], field.FieldType));
					break;
				case "get":
					Component source = Component(a[1], a[2]);
					PropertyInfo property = source.GetType().GetProperty(a[3], Members);
					Console.WriteLine($"{a[1]}.{a[3]} = {(property != null ? property.GetValue(source) : Field(source, a[3]).GetValue(source))}");
					break;
				default:
					Console.WriteLine("No command " + a[0]);
					break;
			}
		} catch (Exception e) {
			Console.WriteLine(e.Message);
		}
	}

	static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("No object " + name);

	static Component Component(string objectName, string type) => Find(objectName).GetComponent(type) ?? throw new ArgumentException($"No {type} on {objectName}");

	static FieldInfo Field(object target, string name) => target.GetType().GetField(name, Members) ?? throw new ArgumentException($"No member {name} on {target.GetType().Name}");

	// Sets fields as the inspector does, given as name, value, name, value...
	static void Wire(object target, params object[] namesAndValues) {
		for (int i = 0; i < namesAndValues.Length; i += 2) Field(target, (string)namesAndValues[i]).SetValue(target, namesAndValues[i + 1]);
	}

	// Takes the first overload whose parameters the args parse to; a missing optional arg takes its default.
	static void Call(Component target, string name, string[] args) {
		foreach (MethodInfo method in target.GetType().GetMethods(Members).Where(m => m.Name == name)) {
			ParameterInfo[] parameters = method.GetParameters();
			object[] values;
			try {
				if (args.Length > parameters.Length) continue;
				values = parameters.Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : p.HasDefaultValue ? p.DefaultValue : throw new ArgumentException()).ToArray();
			} catch (SystemException) {
				continue;
			}
			object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
			if (method.ReturnType != typeof(void)) Console.WriteLine(result);
			return;
		}
		throw new ArgumentException($"No method {name} on {target.GetType().Name} takes those args");
	}

	static object Parse(string text, Type type) {
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type != typeof(Vector3)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		float[] v = text.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
		return new Vector3(v[0], v[1], v[2]);
	}
}
