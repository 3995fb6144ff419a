namespace Utils.ObjectStore
{
    /// <summary>
    /// An object that writes its fields to an ObjectOutput and reads them back from an ObjectInput.
    /// </summary>
    public interface Persistent
    {
        void ReadObject(ObjectInput oin);

        void WriteObject(ObjectOutput oout);
    }

    /// <summary>
    /// Takes named field values; the store is complete once Close returns.
    /// </summary>
    public interface ObjectOutput
    {
        void WriteField(string name, object value);

        void Close();
    }

    /// <summary>
    /// Gives back each named field as a value of the type it was written with; throws when the
    /// name is missing or its value can't be read as that type.
    /// </summary>
    public interface ObjectInput
    {
        object ReadField(string name);

        void Close();
    }
}
