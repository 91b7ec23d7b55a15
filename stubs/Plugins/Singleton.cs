// Stand-in for the plugins' shared singleton: SA_Singleton<T>.instance is one T, made on first use.
namespace UnionAssets.FLE
{
    public static class SA_Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }
    }
}
