/*
 * Wraps a value and calls OnChangeEvent with the new value on every assignment through Value, even
 * when the new value equals the old one. The value it replaces is kept in PrevValue, and Refresh
 * sends the current value again without changing it.
 */
using System;

public class ObservableValue<T>
{
    T _value;

    public event Action<T> OnChangeEvent;

    public T PrevValue { get; private set; }

    /// <summary>
    /// Leaves both the value and PrevValue at default(T).
    /// </summary>
    public ObservableValue()
    {
    }

    public ObservableValue(T value)
    {
        _value = value;
        PrevValue = value;
    }

    public T Value
    {
        get { return _value; }
        set
        {
            // PrevValue is saved before the overwrite so handlers can read it: setting 5 over 3
            // leaves PrevValue at 3.
            PrevValue = _value;
            _value = value;
            Util.Invoke(OnChangeEvent, value);
        }
    }

    public void Refresh()
    {
        Util.Invoke(OnChangeEvent, _value);
    }

    public override string ToString()
    {
        // A null value prints as an empty string.
        return _value == null ? string.Empty : _value.ToString();
    }
}
