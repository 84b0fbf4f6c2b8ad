/*
 * Defines the NetSerialize marker for serializable classes and structs and the MsgReceiver
 * attribute that binds a method to a message. GameReflection.InitStatic reads both from the
 * executing assembly's exported types. It gathers the marked types and their field types into the
 * serializer's auto type list. It also registers each subclass of NetObjType with the given read
 * and write functions, along with that subclass's MsgReceiver-tagged methods.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;

namespace TelriFen
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class NetSerialize : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class MsgReceiver : Attribute
    {
        public Msgs Msg;
        public MsgReceiver(Msgs msg) { Msg = msg; }
    }

    public static class GameReflection
    {
        public static void InitStatic<NetObjType>(GameMsgProcessor gameMsgProcessor, Core.Net.NetSerializer netSerializer, Core.Net.NetSerializer.ReadFunc readNetObjFunc, Core.Net.NetSerializer.WriteFunc writeNetObjFunc)
        {
            List<Type> serializeTypes = new List<Type>(256);
            
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            Assembly assembly = Assembly.GetExecutingAssembly();          
            foreach (Type type in assembly.GetExportedTypes())            
            {
                // Add types with NetSerialize attribute and also for the fields.
                if (type.GetCustomAttributes(false).Length > 0 && type.GetCustomAttributes(typeof(NetSerialize), false).Length > 0)
                {
                    serializeTypes.Add(type);

                    // Field types come from this type only, public or not, static or instance, and
                    // the list can hold repeats.
                    foreach (FieldInfo fieldInfo in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        serializeTypes.Add(fieldInfo.FieldType);
                }

                if (type.IsSubclassOf(typeof(NetObjType)))
                {
                    netSerializer.RegisterType(type, readNetObjFunc, writeNetObjFunc);

                    // Register the netObj msg handlers.
                    foreach (MethodInfo methodInfo in type.GetMethods())   
                        foreach (Attribute customAttribute in methodInfo.GetCustomAttributes(false))
                        {
                            // GetMethods also returns inherited public methods, so a base-class
                            // receiver such as DestroyWithoutNetworkMsg is met once per subclass;
                            // RegisterMsgHandler ignores these repeats because the method handle
                            // is the same.
                            MsgReceiver msgReceiver = customAttribute as MsgReceiver;
                            if (msgReceiver != null)
                                gameMsgProcessor.RegisterMsgHandler(msgReceiver.Msg, methodInfo);
                        }
                }
            }
            stopWatch.Stop();
            const long max = 500; // ms
            if (stopWatch.ElapsedMilliseconds > max)
                Core.Log.PrimaryInstance.Warning(null, "MsgReceiver init took longer than expected:  ms: {0}   ticks: {1}", stopWatch.ElapsedMilliseconds, stopWatch.ElapsedTicks);

            netSerializer.RegisterAutoTypesList(serializeTypes);
        }
    }
}
