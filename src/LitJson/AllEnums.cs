/*
 * Enumerations for JSON value kinds, the tokens a reader reports, internal grammar symbols, and
 * positional conditions for arrays, objects, properties and values.
 */
namespace LitJson
{
	public enum JsonType {
		None,
		
		Object,
		Array,
		String,
        Int,
        Long,
        Double,
        Boolean
	}

    public enum JsonToken
    {
        None,

        ObjectStart,
        PropertyName,
        ObjectEnd,
        ArrayStart,
        ArrayEnd,
        Int,
        Long,
        Double,
        String,
        Boolean,
        Null
    }

    internal enum ParserToken {
        // Parser Stuff
        None = System.Char.MaxValue + 1,
		Number,
		True,
		False,
		Null,
		CharSeq,
		Char,
		Text,
		Object,
		ObjectPrime,
        Pair,
        PairRest,
		Array,
		ArrayPrime,
		Value,
		ValueRest,
		String,

        // Lexer Stuff
		End,
        Epsilon
    };

    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
