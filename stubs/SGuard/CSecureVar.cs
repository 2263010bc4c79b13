// Stand-in for SGuard's anti-cheat secure variable: holds the value plainly.
namespace SGuard
{
    public class CSecureVar<T>
    {
        private T m_value;

        public CSecureVar(T value)
        {
            m_value = value;
        }

        public void Set(T value)
        {
            m_value = value;
        }

        public T Get()
        {
            return m_value;
        }
    }
}
