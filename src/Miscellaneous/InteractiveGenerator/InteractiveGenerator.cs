using System;
using System.Collections.Generic;
using Vector.CANalyzer.SignalGenerators;

namespace Vector.CANalyzer.Miscellaneous.InteractiveGenerator
{
    /// <summary>
    /// Commands carry this as a uint, so every member has an explicit value. Renumbering a member
    /// changes what an existing numeric code means.
    /// </summary>
    public enum VCommandType : uint
    {
        /// <summary>
        /// Zero is the default of any uninitialised VCommandType, so it stands for no command
        /// rather than a real action.
        /// </summary>
        InvalidCommandType = 0,

        DataRemoval = 1,                    //!< Data removal

        DataChange = 2,                     //!< Data change

        DataAddition = 3,                   //!< Data addition

        TriggerNow = 4,                     //!< Trigger now

        TriggerCyclic = 5,                  //!< Trigger cyclic

        TriggerOnKey = 6,                   //!< Trigger on key

        RemoveAllTriggerConditions = 7,     //!< Remove all the trigger conditions

        CreateSignalGenerator = 8,          //!< Create signal generator

        ChangeSignalGeneratorState = 9,     //!< Change signal generator state

        DeleteSignalGenerator = 10          //!< Delete signal generator
    }
    /////////////////////////////////////////////////////////////////////////////////////
    // \class IMessageProperties
    // \brief Interface for message properties.
    /////////////////////////////////////////////////////////////////////////////////////
    public interface IMessageProperties
    {
        /// <summary>
        /// Property definition format version
        /// </summary>
        uint PropertyFormatVersion
        {
            get;
        }

        /// <summary>
        /// Get list of property values
        /// </summary>
        /// <returns></returns>
        IList<IPropertyValue> GetProperties();
    }


    /////////////////////////////////////////////////////////////////////////////////////
    // \class ICommand
    // \brief Interface for command.
    /////////////////////////////////////////////////////////////////////////////////////
    public interface ICommand
    {
        /// <summary>
        /// Type of the command
        /// </summary>
        VCommandType CommandType
        {
            get;
        }

        /// <summary>
        /// Unique ID (within one application channel) of the item the command refers to.
        /// </summary>
        uint ItemID
        {
            // The ID is only unique within one application channel, so matching items across
            // channels needs the channel as well.
            get;
        }

        /// <summary>
        /// Flag indicating, whether the item the command refers to is active or not.
        /// </summary>
        bool IsItemActive
        {
            get;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////
    // \class IDataChange
    // \brief  Command interface for commands which manipulate or change properties of an item.
    /////////////////////////////////////////////////////////////////////////////////////
    public interface IDataChange : ICommand
    {
        /// <summary>
        /// Tells which kind of item data the change targets. Zero (InvalidPropertyType) is what an
        /// unset value reads as.
        /// </summary>
        VPropertyType PropertyType
        {
            get;
        }
    }


    /////////////////////////////////////////////////////////////////////////////////////
    // \class ITriggerCyclic
    // \brief Command interface for a cyclic trigger
    /////////////////////////////////////////////////////////////////////////////////////
    public interface ITriggerCyclic : ICommand
    {
        /// <summary>
        /// Cycle time for the cyclic trigger in milliseconds
        /// </summary>
        uint CycleTimeInMilliseconds
        {
            get;
        }
        /// <summary>
        /// Flag indicating, whether the cylic trigger is active
        /// </summary>
        bool IsTriggerActive
        {
            // This is separate from ICommand.IsItemActive. It flags the trigger itself, not the
            // item the trigger fires.
            get;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////
    // \class ITriggerOnKey
    // \brief Command interface for a keyboard triggered execution
    // This property is only relevant for the interactive generators. The realtime part will ignore this property because
    // the interface to assign keys to the realtime generators is not yet available.
    /////////////////////////////////////////////////////////////////////////////////////
    public interface ITriggerOnKey : ICommand
    {
        /// <summary>
        /// Defined trigger key code.
        /// </summary>
        uint TriggerKeyCode
        {
            get;
        }
        /// <summary>
        /// Flag indicating, whether the keyboard trigger is active
        /// </summary>
        bool IsTriggerActive
        {
            get;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////
    // \class IMessageAddition
    // \brief Command interface to add a new message.
    /////////////////////////////////////////////////////////////////////////////////////

    public interface IMessageAddition : ICommand
    {
        /// <summary>
        /// An addition carries both the payload bytes and the properties. Each change interface
        /// below carries only one of them.
        /// </summary>
        IMessagePayload GetMessagePayload();
        IMessageProperties GetMessageProperties();

        uint MessageType
        {
            get;
        }
    }

    /// <summary>
    /// Shares GetMessageProperties and MessageType with IMessageAddition but is a separate
    /// interface, and also an IDataChange with a PropertyType.
    /// </summary>
    public interface IMessagePropertiesChange : IDataChange
    {
        IMessageProperties GetMessageProperties();

        uint MessageType
        {
            get;
        }
    }

    public interface IMessagePayloadChange : IDataChange
    {
        IMessagePayload GetPayload();
    }

    public interface IMessagePayload
    {
        byte[] GetPayload();
    }

    #region public enums
    /// <summary>
    /// A signal is addressed by name plus application channel, so the same name on two channels
    /// identifies two signals.
    /// </summary>
    public interface ISignalIdentifier
    {
        /// <summary>
        /// Gets the signal name.
        /// </summary>
        string SignalName
        {
            get;
        }

        /// <summary>
        /// Gets the application channel for which the signal value is processed.
        /// </summary>
        ApplicationChannel Channel
        {
            get;
        }
    }

    /// <summary>
    /// Base for the commands that act on a signal generator. They carry the signal identifier in
    /// addition to ICommand.ItemID.
    /// </summary>
    public interface ISignalCommandBase : ICommand
    {
        ISignalIdentifier SignalIdentifier
        {
            get;
        }
    }
    

    /// <summary>
    /// Zero is Invalid, so an unset state is never read as Running, Pause or Stop.
    /// </summary>
    public enum SignalGeneratorState : uint
    {
        Invalid = 0,

        /// <summary>
        /// Corresponds to Realtime signal generator state eSignalGeneratorStateRun
        /// </summary>
        Running = 1,
        /// <summary>
        /// Corresponds to Realtime signal generator state eSignalGeneratorStatePause
        /// </summary>
        Pause = 2,
        /// <summary>
        /// Corresponds to Realtime signal generator state eSignalGeneratorStateStop
        /// </summary>
        Stop = 3
    }

    public interface IChangeSignalGeneratorState : ISignalCommandBase
    {
        SignalGeneratorState NewState
        {
            get;
        }
    }

    public interface ICreateSignalGenerator : ISignalCommandBase
    {
        /// <summary>
        /// The generator arrives as a string, not as an ISignalGenerator instance.
        /// </summary>
        string SerializedGenerator
        {
            get;
        }
    }

    public interface ICommandInterface
    {
        /// <summary>
        /// Main method to execute an action triggered by the interactive generator.
        /// </summary>
        /// <param name="command"></param>
        void ExecuteCommand(ICommand command);
        void ExecuteMultipleCommands(IList<ICommand> commands);

        ISignalGenerator CreateDefaultSignalGenerator(ISignalIdentifier signalId, GeneratorType type);
        /// <summary>
        /// Only the Anlyz form has a loading counterpart here. The RT string can be produced, but
        /// this interface offers no way to read it back.
        /// </summary>
        ISignalGenerator LoadSignalGeneratorForAnlyz(string serializedGenerator);
        string SerializeSignalGeneratorForAnlyz(ISignalGenerator generator);

        string SerializeSignalGeneratorForRT(ISignalGenerator generator);
        void RemoveSignalGenerator(ISignalGenerator generator);

        bool ConfigureSignalGenerator(ISignalGenerator generator);
        /// <summary>
        /// lastUsedDirectoryPath is ref, so the caller passes a start path in and may get a
        /// different one back. The imported points are returned through the out list.
        /// </summary>
        void ShowImportDialogForUserDefinedSignalGenerator(
            ref string lastUsedDirectoryPath,
            out IList<EditPoint> listOfImportedPoints);

        void UpdateUserDefinedSignalGenerator(
            ISignalGenerator generator,
            IList<EditPoint> points,
            UserDefinedConfigInfo configInfo);
        /// <summary>
        /// Returns through out parameters the same points and config info that
        /// UpdateUserDefinedSignalGenerator takes.
        /// </summary>
        void RetrieveUserDefinedSignalGeneratorInfo(
            ISignalGenerator managedGenerator,
            out IList<EditPoint> points,
            out UserDefinedConfigInfo configInfo);

        void UpdateVariableSignalGenerator(ISignalGenerator managedGenerator,
            string name,
            string dbName,
            bool envVar);

        /// <summary>
        /// Returns through out parameters the name, dbName and envVar that
        /// UpdateVariableSignalGenerator takes.
        /// </summary>
        void RetrieveVariableSignalGenerator(ISignalGenerator managedGenerator,
           out string name,
            out string dbName,
            out bool envVar);

        ISignalExtractor CreateSignalExtractor(
            ISignalIdentifier signalId,
            string filePath,
            ApplicationChannel channel,
            ISignalGenerator generator);

        /// <summary>
        /// format is ref, so the callee can replace the caller's string. Pass an initialised value.
        /// </summary>
        void GetSupportedFormats(ref string format);

        void UpdateLogFileName(ISignalGenerator managedGenerator);
    }
    #endregion

    /// <summary>
    /// The activation interface for the interactive generator
    /// </summary>
    public interface IInteractiveGenerator
    {
        //Method to set the command interface
        void SetCommandInterface(ICommandInterface commandInterface);

        //Method to get the initial configuration of the signal generators
        IList<ICommand> GetInitialConfigurationCommands();

        bool Activated
        {
            get;
            set;
        }
    }
}
