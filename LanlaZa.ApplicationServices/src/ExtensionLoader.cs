namespace LanlaZa.Runtime
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using LanlaZa.ApplicationServices;
    using Teigha.DatabaseServices;
    using Teigha.Runtime;
    using Application = LanlaZa.ApplicationServices.Core.Application;

    /// <summary>
    /// The CAD program's .NET loader: starts a plug-in's extension applications and runs its
    /// commands and LISP functions by name.
    /// </summary>
    public class ExtensionLoader
    {
        private const BindingFlags AllMethods = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        private readonly List<IExtensionApplication> applications = new List<IExtensionApplication>();
        private readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, MethodInfo> lispFunctions = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Loads the plug-in, initializes each IExtensionApplication in it and registers its
        /// commands by global name (with and without the leading underscore) and local name.
        /// </summary>
        public void Load(string fileName)
        {
            Type[] types = Assembly.LoadFrom(fileName).GetTypes();
            foreach (Type type in types.Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract))
            {
                IExtensionApplication application = (IExtensionApplication)Activator.CreateInstance(type);
                application.Initialize();
                applications.Add(application);
            }
            foreach (MethodInfo method in types.SelectMany(t => t.GetMethods(AllMethods)))
            {
                CommandMethodAttribute command = method.GetCustomAttribute<CommandMethodAttribute>();
                LispFunctionAttribute lisp = method.GetCustomAttribute<LispFunctionAttribute>();
                if (command != null)
                {
                    commands[command.GlobalName] = method;
                    commands[command.GlobalName.TrimStart('_')] = method;
                    if (command.LocalizedNameId != null)
                        commands[command.LocalizedNameId] = method;
                }
                if (lisp != null)
                    lispFunctions[lisp.GlobalName] = method;
            }
        }

        /// <summary>
        /// Runs a command by name, or a LISP function typed as (Name arg ...); false when there is
        /// none of that name.
        /// </summary>
        public bool Run(string input)
        {
            MethodInfo method;
            if (input.StartsWith("("))
            {
                string[] words = input.Trim('(', ')', ' ').Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || !lispFunctions.TryGetValue(words[0], out method))
                    return false;
                // 5005 is the LISP string type.
                ResultBuffer arguments = new ResultBuffer(words.Skip(1).Select(w => new TypedValue(5005, w)).ToArray());
                method.Invoke(Target(method), new object[] { arguments });
                return true;
            }
            if (!commands.TryGetValue(input, out method))
                return false;
            method.Invoke(Target(method), null);
            return true;
        }

        public void Terminate()
        {
            applications.ForEach(a => a.Terminate());
        }

        /// <summary>
        /// The active document's one instance of the method's class, made before its first command:
        /// by the class's public static Create() where it has one, else by its constructor.
        /// </summary>
        private static object Target(MethodInfo method)
        {
            if (method.IsStatic)
                return null;
            Type type = method.DeclaringType;
            Dictionary<Type, object> objects = Application.DocumentManager.MdiActiveDocument.CommandObjects;
            if (!objects.ContainsKey(type))
            {
                MethodInfo create = type.GetMethod("Create", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
                objects[type] = create != null ? create.Invoke(null, null) : Activator.CreateInstance(type);
            }
            return objects[type];
        }
    }
}
