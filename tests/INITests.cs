using System;
using System.IO;
using Xunit;

namespace ScaleTestDemo.Tests
{
    public class INITests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own random temp file.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public void Dispose() => File.Delete(path);

        [Fact]
        public void WriteThenRead()
        {
            var ini = new INI(path);
            ini.WriteValue("s", "a", "1");
            ini.WriteValue("s", "b", "2");
            // Writing key "a" a second time must replace its value, so the read gives "3" rather
            // than "1".
            ini.WriteValue("s", "a", "3");
            ini.WriteValue("节", "键", "值 ü");
            Assert.Equal("3", ini.ReadValue("s", "a"));
            Assert.Equal("2", ini.ReadValue("s", "b"));
            Assert.Equal("值 ü", ini.ReadValue("节", "键"));
        }

        [Fact]
        public void Delete()
        {
            var ini = new INI(path);
            ini.WriteValue("s", "a", "1");
            ini.WriteValue("s", "b", "2");
            ini.WriteValue("t", "c", "3");
            // A null value removes the key, and a missing key reads back as an empty string.
            ini.WriteValue("s", "a", null);
            Assert.Equal("", ini.ReadValue("s", "a"));
            Assert.Equal("2", ini.ReadValue("s", "b"));
            // A null key clears the whole section "s", while section "t" stays.
            ini.WriteValue("s", null, null);
            Assert.Equal("", ini.ReadValue("s", "b"));
            Assert.Equal("3", ini.ReadValue("t", "c"));
            // A null section must write nothing to the file.
            ini.WriteValue(null, "k", "v");
            Assert.DoesNotContain("k=v", File.ReadAllText(path));
        }

        [Fact]
        public void Read()
        {
            var ini = new INI(path);
            Assert.Equal("", ini.ReadValue("s", "k"));
            // The comment line, the padding spaces and the different case of "S" and "K" must not
            // stop the lookup.
            File.WriteAllText(path, "; note\n[ S ]\n K = v \n");
            Assert.Equal("v", ini.ReadValue("s", "k"));
            Assert.Equal("", ini.ReadValue("s", "x"));
            ini.WriteValue("s", "k", new string('x', 2000));
            // A 2000-character value reads back cut to 1023 characters.
            Assert.Equal(new string('x', 1023), ini.ReadValue("s", "k"));
        }
    }
}
