/*
 * Generic reference-type holders that pair two values, plus a three-value subclass that passes the
 * first two to its base constructor.
 */
namespace Core.Utils
{
    public class XStruct<T1,T2>
    {
        public T1 value1;
        public T2 value2;

        public XStruct(T1 val1,T2 val2)
        {
            value1=val1;
            value2=val2;
        }
    }

    public class XStruct<T1,T2,T3>:XStruct<T1,T2>
    {
        public T3 value3;

        public XStruct(T1 val1,T2 val2,T3 val3):base(val1,val2)
        {
            value3=val3;
        }
    }

}
