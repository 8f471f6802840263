/*
 * Checks CommandsHistory with a test command that appends to and removes from a shared list. It
 * also reads IL to check that every type handed to MacroCommand exposes the public statics that
 * MacroCommand looks up by name. The history tests drive each command through run, which executes
 * it, records it and then marks its chain position, and they compare the list after each undo and
 * redo. The reflection test walks every method and constructor of every type in the library and
 * decodes its IL into instructions with resolved member tokens. For each owner type it collects
 * the MacroCommand target, the argument counts passed to CreateCommand and whether checked states
 * are asked for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using PDFDocumentComponents;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The command history (chains, saved state) and the reflection contract of MacroCommand.
    /// </summary>
    public class CommandTests
    {
        /// <summary>
        /// Appends its value to a shared list when done and removes it when undone.
        /// </summary>
        private class AppendCommand : Command
        {
            /// <summary>
            /// Shared by the test and all its AppendCommands, so the list shows the combined effect
            /// of everything the history has done and undone.
            /// </summary>
            private readonly List<int> m_values;
            private readonly int m_value;

            public AppendCommand(List<int> values, int value)
            {
                m_values = values;
                m_value = value;
            }

            /// <summary>
            /// The flag is ignored; only the change to the list matters to these tests.
            /// </summary>
            public override void Execute(bool addToHistory)
            {
                m_values.Add(m_value);
            }

            public override void UnExecute()
            {
                // Requiring the last item to be this command's value proves the history undoes in
                // reverse order: if the chain 2, 3 were undone first to last, undoing 2 would fail
                // here.
                Assert.Equal(m_value, m_values[m_values.Count - 1]);
                m_values.RemoveAt(m_values.Count - 1);
            }

            public override bool Reversible()
            {
                return true;
            }
        }

        /// <summary>
        /// The chain position is set after AddCommand, so it marks the command just added. None
        /// keeps it a step of its own, while Begin and End open and close a chain that undo and
        /// redo treat as one step.
        /// </summary>
        private static void run(CommandsHistory history, Command command, ChainPosition position)
        {
            command.Execute();
            history.AddCommand(command);
            history.SetCurrentCommandChainPosition(position);
        }

        [Fact]
        public void ChainIsUndoneAndRedoneAsOneStepInOrder()
        {
            List<int> values = new List<int>();
            CommandsHistory history = new CommandsHistory();
            run(history, new AppendCommand(values, 1), ChainPosition.None);
            run(history, new AppendCommand(values, 2), ChainPosition.Begin);
            run(history, new AppendCommand(values, 3), ChainPosition.End);

            // The chain of 2 and 3 is undone as one step, leaving only 1.
            history.Undo();
            Assert.Equal(new[] { 1 }, values);
            history.Redo();
            Assert.Equal(new[] { 1, 2, 3 }, values);
            // The first undo takes back the chain again and the second takes back the lone 1,
            // after which nothing is left to undo.
            history.Undo();
            history.Undo();
            Assert.Empty(values);
            Assert.False(history.CanUndo);
            // Redo moves forward one step only: it redoes the lone 1, not the chain recorded after
            // it.
            history.Redo();
            Assert.Equal(new[] { 1 }, values);
        }

        [Fact]
        public void SavedStateFollowsUndoAndIsLostWhenTheRedoBranchIsDropped()
        {
            List<int> values = new List<int>();
            CommandsHistory history = new CommandsHistory();
            // A fresh, empty history counts as being in its saved state.
            Assert.True(history.IsLastSavingState());
            run(history, new AppendCommand(values, 1), ChainPosition.None);
            history.SaveState();
            run(history, new AppendCommand(values, 2), ChainPosition.None);
            Assert.False(history.IsLastSavingState());

            // Undoing back to where SaveState was called makes the history match its saved state
            // again; one step further back it no longer does.
            history.Undo();
            Assert.True(history.IsLastSavingState());
            history.Undo();
            Assert.False(history.IsLastSavingState());
            history.Redo();
            Assert.True(history.IsLastSavingState());

            // Undoing 1 and then recording 3 drops the redo branch that held 1, and the saved
            // point goes with it. After 3 is undone, the empty start is therefore not reported as
            // saved, and the history still holds 3 for redo.
            history.Undo();
            run(history, new AppendCommand(values, 3), ChainPosition.None);
            history.Undo();
            Assert.False(history.IsLastSavingState());
            Assert.False(history.IsEmpty());
        }

        /// <summary>
        /// For every "new MacroCommand(typeof(X))" in the library, X has the public statics that
        /// MacroCommand calls by name: CheckEnabledState(UIElement, ...), CheckCheckedState where
        /// the owner asks for checked states, and CreateCommand with as many parameters as the
        /// owner passes.
        /// </summary>
        [Fact]
        public void EveryMacroCommandTargetHasTheStaticsItsOwnerCalls()
        {
            Assembly assembly = typeof(MacroCommand).Assembly;
            MethodInfo createCommand = typeof(MacroCommand).GetMethod("CreateCommand");
            MethodInfo checkChecked = typeof(Command).GetMethod("CheckCheckedStateForCommand");
            ConstructorInfo macroConstructor = typeof(MacroCommand).GetConstructor(new[] { typeof(Type) });
            List<string> problems = new List<string>();
            int owners = 0;

            // GetTypes returns every type of the assembly, nested and non-public ones included, so
            // each is scanned as a possible owner.
            foreach (Type owner in assembly.GetTypes())
            {
                Type target = null;
                List<int> argumentCounts = new List<int>();
                bool checksChecked = false;
                foreach (MethodBase method in methodsOf(owner))
                {
                    // Each window is the current instruction with the two before it, enough to see
                    // a typeof argument feeding a constructor call.
                    foreach (Instruction[] window in instructions(method))
                    {
                        Instruction current = window[2];
                        MemberInfo member = current.Member;
                        // In IL, typeof(X) is a ldtoken of X followed by a call that turns the
                        // handle into a Type. So when the current instruction calls the
                        // MacroCommand(Type) constructor, the token two instructions back names
                        // the target. If an owner builds several, the last one found is kept.
                        if (member == macroConstructor && window[0].Member is Type)
                        {
                            target = (Type)window[0].Member;
                        }
                        else if (member == createCommand)
                        {
                            // The count is the length of the object array built for the call: a
                            // call whose array is built with three elements needs a
                            // three-parameter CreateCommand on the target.
                            argumentCounts.Add(arrayLength(method));
                        }
                        else if (member == checkChecked)
                        {
                            // Any call of CheckCheckedStateForCommand in the owner means it asks
                            // for checked states, so its target must also offer CheckCheckedState.
                            checksChecked = true;
                        }
                    }
                }
                // Types that never construct a MacroCommand from a typeof argument are not owners
                // and are not checked.
                if (target == null)
                {
                    continue;
                }
                owners++;
                BindingFlags statics = BindingFlags.Public | BindingFlags.Static;
                MethodInfo[] methods = target.GetMethods(statics);
                // Only the name, a bool result and a UIElement first parameter are required;
                // further parameters are left free.
                if (!methods.Any(m => m.Name == "CheckEnabledState" && m.ReturnType == typeof(bool) &&
                    m.GetParameters().Length >= 1 && m.GetParameters()[0].ParameterType == typeof(UIElement)))
                {
                    problems.Add(owner.Name + ": " + target.Name + ".CheckEnabledState(UIElement ...)");
                }
                if (checksChecked && !methods.Any(m => m.Name == "CheckCheckedState" && m.ReturnType == typeof(bool)))
                {
                    problems.Add(owner.Name + ": " + target.Name + ".CheckCheckedState");
                }
                // Distinct reports each missing count once, even when several calls pass it.
                foreach (int count in argumentCounts.Distinct())
                {
                    if (!methods.Any(m => m.Name == "CreateCommand" && m.GetParameters().Length == count &&
                        typeof(Command).IsAssignableFrom(m.ReturnType)))
                    {
                        problems.Add(owner.Name + ": " + target.Name + ".CreateCommand with " + count + " parameters");
                    }
                }
            }

            // This floor guards the scan itself: if the IL reading stopped matching the
            // constructor call, no owners would be found and an empty problem list would pass.
            Assert.True(owners > 20, "few MacroCommand owners found: " + owners);
            Assert.True(problems.Count == 0, string.Join(Environment.NewLine, problems));
        }

        #region IL reading

        /// <summary>
        /// One decoded IL instruction. Int holds an integer operand, or -1 when there is none;
        /// Member holds the resolved method, type or token operand, or null.
        /// </summary>
        private class Instruction
        {
            public OpCode OpCode;
            public int Int;
            public MemberInfo Member;
        }

        /// <summary>
        /// Maps each opcode value to its OpCode by reading every public static field of OpCodes.
        /// Two-byte opcodes are keyed by their full value, with FE in the high byte, matching the
        /// value decode builds.
        /// </summary>
        private static readonly Dictionary<short, OpCode> s_opCodes = typeof(OpCodes)
            .GetFields(BindingFlags.Public | BindingFlags.Static)
            .Select(f => (OpCode)f.GetValue(null))
            .ToDictionary(o => o.Value);

        private static IEnumerable<MethodBase> methodsOf(Type type)
        {
            // DeclaredOnly stops inherited members from being scanned again under each subclass.
            // Constructors are included because they too can build a MacroCommand. Members without
            // a body, such as abstract ones, are dropped because they have no IL.
            BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance |
                BindingFlags.Static | BindingFlags.DeclaredOnly;
            return type.GetMethods(all).Cast<MethodBase>().Concat(type.GetConstructors(all))
                .Where(m => m.GetMethodBody() != null);
        }

        /// <summary>
        /// The instructions of a method, each with the two before it.
        /// </summary>
        private static IEnumerable<Instruction[]> instructions(MethodBase method)
        {
            // Decoding starts at the third instruction so that every window is full: a method of
            // fewer than three instructions yields nothing, and one of five yields three windows.
            List<Instruction> list = decode(method);
            for (int i = 2; i < list.Count; i++)
            {
                yield return new[] { list[i - 2], list[i - 1], list[i] };
            }
        }

        /// <summary>
        /// Length of the object array built for the (single) CreateCommand call of a method.
        /// </summary>
        private static int arrayLength(MethodBase method)
        {
            List<Instruction> list = decode(method);
            // Stays -1 when no object array is built before the call, or when its length is not
            // loaded as a constant.
            int length = -1;
            for (int i = 1; i < list.Count; i++)
            {
                // The last object array allocated before the call wins; its length is the constant
                // loaded by the instruction just before newarr.
                if (list[i].OpCode == OpCodes.Newarr && (Type)list[i].Member == typeof(object))
                {
                    length = list[i - 1].Int;
                }
                // Returns at the first CreateCommand call found in the method.
                if (list[i].Member == typeof(MacroCommand).GetMethod("CreateCommand"))
                {
                    return length;
                }
            }
            return length;
        }

        private static List<Instruction> decode(MethodBase method)
        {
            // These are the raw IL bytes; the tokens in them are resolved against the module that
            // declares the method.
            byte[] il = method.GetMethodBody().GetILAsByteArray();
            Module module = method.Module;
            List<Instruction> list = new List<Instruction>();
            int position = 0;
            while (position < il.Length)
            {
                // A byte of FE is the prefix of a two-byte opcode, whose value has FE in the high
                // byte and the next byte in the low one.
                short value = il[position++];
                if (value == 0xFE)
                {
                    value = (short)(0xFE00 | il[position++]);
                }
                // Every opcode in the IL must be a key of s_opCodes. Int starts at -1, meaning no
                // integer operand.
                Instruction instruction = new Instruction { OpCode = s_opCodes[value], Int = -1 };
                int size = operandSize(instruction.OpCode, il, position);
                // Four-byte operands are read as integers, except ShortInlineR, which is a 4-byte
                // float whose bits mean nothing as an int. Switch tables are larger than four
                // bytes and never reach this branch.
                if (size == 4 && instruction.OpCode.OperandType != OperandType.ShortInlineR)
                {
                    int operand = BitConverter.ToInt32(il, position);
                    instruction.Int = operand;
                    if (instruction.OpCode.OperandType == OperandType.InlineMethod ||
                        instruction.OpCode.OperandType == OperandType.InlineType ||
                        instruction.OpCode.OperandType == OperandType.InlineTok)
                    {
                        try
                        {
                            // The generic arguments of the declaring type and of the method are
                            // passed so that tokens referring to their type parameters can be
                            // resolved; a token that still fails leaves Member null.
                            instruction.Member = module.ResolveMember(operand, genericArguments(method.DeclaringType), genericArguments(method));
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                }
                else if (instruction.OpCode.OperandType == OperandType.ShortInlineI)
                {
                    // ldc.i4.s carries a signed byte, so the byte is sign-extended rather than
                    // read as 0 to 255.
                    instruction.Int = (sbyte)il[position];
                }
                else if (instruction.OpCode.Value >= OpCodes.Ldc_I4_M1.Value && instruction.OpCode.Value <= OpCodes.Ldc_I4_8.Value)
                {
                    // The short constant loads from ldc.i4.m1 to ldc.i4.8 are consecutive opcodes,
                    // so the distance from ldc.i4.0 is the constant itself: ldc.i4.3 gives 3 and
                    // ldc.i4.m1 gives -1.
                    instruction.Int = instruction.OpCode.Value - OpCodes.Ldc_I4_0.Value;
                }
                // Skipping exactly the operand size puts position on the next opcode; a wrong size
                // would misread everything after it.
                position += size;
                list.Add(instruction);
            }
            return list;
        }

        private static Type[] genericArguments(MemberInfo member)
        {
            // Anything not generic gets null, which ResolveMember accepts as having no generic
            // context.
            if (member is Type && ((Type)member).IsGenericType)
            {
                return ((Type)member).GetGenericArguments();
            }
            if (member is MethodInfo && ((MethodInfo)member).IsGenericMethod)
            {
                return ((MethodInfo)member).GetGenericArguments();
            }
            return null;
        }

        private static int operandSize(OpCode opCode, byte[] il, int position)
        {
            // Sizes count only the operand bytes that follow the opcode, whose position is passed
            // in.
            switch (opCode.OperandType)
            {
                case OperandType.InlineNone:
                    return 0;
                case OperandType.ShortInlineBrTarget:
                case OperandType.ShortInlineI:
                case OperandType.ShortInlineVar:
                    return 1;
                case OperandType.InlineVar:
                    return 2;
                case OperandType.InlineI8:
                case OperandType.InlineR:
                    return 8;
                case OperandType.InlineSwitch:
                    // A switch operand is a count n followed by n four-byte targets, so with three
                    // targets it spans 4 + 12 = 16 bytes.
                    return 4 + 4 * BitConverter.ToInt32(il, position);
                // Every other operand is four bytes: tokens, long branch targets, 32-bit integers
                // and 4-byte floats.
                default:
                    return 4;
            }
        }

        #endregion
    }
}
