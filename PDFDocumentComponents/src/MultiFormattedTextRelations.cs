using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Keeps an ordered, gapless list of spans, each mapping [StartPos, EndPos) of text to an
	/// integer key. Each span starts where the previous one ends, and the first starts at 0.
	/// </summary>
	[Serializable]
	public abstract class MultiFormattedTextRelations: ISerializable, IXmlSerializable
	{
		/// <summary>
		/// Список отношений <see cref="List<Relation>"/>.
		/// </summary>
		protected List< Relation > m_relations = new List< Relation >();

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		protected MultiFormattedTextRelations()
		{
		}

		/// <summary>
		/// Конструктор десериализации.
		/// </summary>
		protected MultiFormattedTextRelations( SerializationInfo info, StreamingContext context )
		{
			// Mirrors GetObjectData: a count, then one entry per span named "relation_0",
			// "relation_1", and so on.
			int	relationsCount = info.GetInt32( "relationsCount" );
			for ( int i = 0; i < relationsCount; ++i )
			{
				Relation relation = (Relation)info.GetValue( "relation_" + i.ToString(), typeof( Relation ) );
				m_relations.Add( relation );
			}
		}

		/// <summary>
		/// Сериализация данных.
		/// </summary>
		public virtual void	GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "relationsCount", m_relations.Count );

			for ( int i = 0; i < m_relations.Count; ++i )
				info.AddValue( "relation_" + i.ToString(), m_relations[i] );
		}

		/// <summary>
		/// Write the XML representation of the object.
		/// </summary>
		public void	WriteXml( XmlWriter writer )
		{
			writer.WriteElementString( "RelationsCount", m_relations.Count.ToString() );

			writer.WriteStartElement( "Relations" );
			XmlSerializer	serializer = new XmlSerializer( typeof( Relation ) );
			for ( int i = 0; i < m_relations.Count; ++i )
				serializer.Serialize( writer, m_relations[i] );
			writer.WriteEndElement();
		}

		/// <summary>
		/// Create instance from XML representation.
		/// </summary>
		public void	ReadXml( XmlReader reader )
		{
			// Elements must come in the order WriteXml emits them: RelationsCount first, then
			// Relations.
			if ( reader.IsStartElement( "RelationsCount" ) == false )
				throw new ArgumentException( "RelationsCount" );
			int	relationsCount = reader.ReadElementContentAsInt();
			
			if ( reader.IsStartElement( "Relations" ) == false )
				throw new ArgumentException( "Relations" );
			reader.ReadStartElement();
			// With a count of zero the Relations end tag is not consumed here, and the current
			// list is kept as it is.
			if ( 0 != relationsCount )
			{
				XmlSerializer	serializer = new XmlSerializer( typeof( Relation ) );
				m_relations = new List< Relation >( relationsCount );

				for ( int i = 0; i < relationsCount; ++i )
					m_relations.Add( (Relation)serializer.Deserialize( reader ) );

				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// Get XML schema of the object.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Свойство для получения/установки списка отношений <see cref="List<Relation>"/>.
		/// </summary>
		public List< Relation > Relations
		{
			set
			{
				if ( null == value )
					throw new ArgumentNullException( "Relations" );

				// The caller's list is stored as given, so later changes through either reference
				// affect this object.
				m_relations = value;
			}
			get
			{
				return m_relations;
			}
		}

		/// <summary>
		/// Свойство для получения количества отношений в списке.
		/// </summary>
		public int RelationsCount
		{
			get
			{
				return m_relations.Count;
			}
		}

		/// <summary>
		/// Добавить отношение ключа к заданному фрагменту текста.
		/// </summary>
		/// <param name="startPos">Начальная позиция фрагмента текста.</param>
		/// <param name="endPos">Конечная позиция фрагмента текста.</param>
		/// <param name="key">Ключ.</param>
		internal void AddRelation( int startPos, int endPos, int key )
		{
			if ( startPos < 0 )
				throw new ArgumentOutOfRangeException( "startPos");
			if ( endPos < startPos )
				throw new ArgumentOutOfRangeException( "endPos" );

			// the startPos must be equal to the end of the last element
			if ( m_relations.Count == 0  )
			{	// first element must start at the beggining, since we remove empty ones
				// An empty list only accepts a span starting at 0, which keeps the spans
				// contiguous from the start of the text.
				if ( startPos != 0 )
					throw new ArgumentOutOfRangeException( "startPos" );
			}
			else
			{
				Relation lastRelation = m_relations[ m_relations.Count - 1 ];
				// Appending must continue exactly at the previous end, so no gap or overlap can
				// form.
				if ( lastRelation.EndPos != startPos )
					throw new ArgumentOutOfRangeException( "startPos"  );
			}

			// add new relation
			Relation newRelation = new Relation( startPos, endPos, key );
			// If the only span covers exactly the same range, it is replaced rather than
			// duplicated. This lets the initial span get a new key.
			if ( 1 == m_relations.Count && m_relations[ 0 ].StartPos == startPos && m_relations[ 0 ].EndPos == endPos )
				m_relations[ 0 ] = newRelation;
			else
				m_relations.Add( newRelation );
		}

		/// <summary>
		/// Установить отношение ключа к заданному фрагменту текста.
		/// </summary>
		/// <param name="startPos">Начальная позиция фрагмента текста.</param>
		/// <param name="endPos">Конечная позиция фрагмента текста.</param>
		/// <param name="key">Ключ.</param>
		internal void SetRelation( int startPos, int endPos, int key )
		{
			if ( startPos < 0 )
				throw new ArgumentOutOfRangeException( "startPos" );
			if ( endPos < startPos )
				throw new ArgumentOutOfRangeException( "endPos" );

			// find appropriate members
			int startIndex;
			int endIndex;
			// Returns early when either position falls outside every span, and then the list is
			// left unchanged.
			findStartAndEndIndices( startPos, endPos, out startIndex, out endIndex );
			if ( ( -1 == startIndex ) || ( -1 == endIndex ) )
				return;

			// split elements as necessary
			splitElements( startPos, endPos, ref startIndex, ref endIndex );

			// set new key
			setKeyToElements( startPos, endPos, startIndex, endIndex, key );

			// remove members between start and end
			removeSpareElements( ref startIndex, ref endIndex );

			// remove odd elements (elements without text)
			if ( startPos != endPos )
				removeOddElements();
		}

		/// <summary>
		/// Удалить отношение к ключу от заданного фрагмента текста.
		/// </summary>
		/// <param name="startPos">Начальная позиция фрагмента текста.</param>
		/// <param name="endPos">Конечная позиция фрагмента текста.</param>
		internal void RemoveRelation( int startPos, int endPos )
		{
			if ( startPos < 0 )
				throw new ArgumentOutOfRangeException( "startPos" );
			if ( endPos < startPos )
				throw new ArgumentOutOfRangeException( "endPos" );

			// find appropriate members
			int startIndex;
			int endIndex;
			findStartAndEndIndices( startPos, endPos, out startIndex, out endIndex );
			if ( ( -1 == startIndex ) || ( -1 == endIndex ) )
				return;

			// split elements as necessary
			splitElements( startPos, endPos, ref startIndex, ref endIndex );

			// remove members between start and end
			removeSpareElements( ref startIndex, ref endIndex );

			// remove positions of the removed element
			removePositions( startIndex );

			// remove odd elements (elements without text)
			removeOddElements();
		}

		/// <summary>
		/// Сместить позиции начала и конца отношений, начиная c заданной позиции
		/// </summary>
		internal void ShiftPositions( int pos, int delta )
		{
			int middleIndex;
			findMiddleIndexOf( pos, out middleIndex );
			// Grows the span holding pos (or the empty span right after it) and moves every later
			// span by delta. Inserting 3 characters into [5,10) gives [5,13), and a following
			// [10,12) becomes [13,15).
			Relation middleRelation = m_relations[ middleIndex ];
			m_relations[ middleIndex ] = new Relation( middleRelation.StartPos, middleRelation.EndPos + delta, middleRelation.Key );
			shiftPositions( middleIndex + 1, delta );
		}

		/// <summary>
		/// Получить ключ, пораждающий максимально количество символов.
		/// </summary>
		protected int getDominatingKey( int keysCount )
		{
			if ( keysCount < 0 )
				throw new ArgumentOutOfRangeException( "keysCount" );

			if ( 0 == keysCount )
				return -1;

			// determine number of characters that use each key
			int[] charCount = new int[ keysCount ];
			for ( int i = 0; i < charCount.Length; ++i )
				charCount[ i ] = 0;

			for ( int i = 0; i < m_relations.Count; ++i )
			{
				Relation	relation = m_relations[ i ];
				int			key = relation.Key;
				if ( ( key < 0 ) || ( charCount.Length <= key ) )
					throw new ArgumentOutOfRangeException( "key" );
				// Every key must be less than keysCount, otherwise this throws. The counts are
				// weighted by span length.
				charCount[ key ] += relation.EndPos - relation.StartPos;
			}

			// determine domitating key
			int dominatingKey = 0;
			for ( int i = 1; i < charCount.Length; ++i )
			{
				// Strict comparison means that on a tie the lowest key wins. If no characters
				// exist at all, 0 is returned.
				if ( charCount[ dominatingKey ] < charCount[ i ] )
					dominatingKey = i;
			}

			return dominatingKey;
		}

		/// <summary>
		/// Получить ключ, соответствующий заданному фрагменту текста.
		/// </summary>
		/// <param name="startPos">Начальная позиция фрагмента.</param>
		/// <param name="endPos">Конечная позиция фрагмента.</param>
		/// <returns>Возвращает найденный ключ, иначе -1.</returns>
		protected int getKey( int startPos, int endPos )
		{
			// find an element that contains the fragment
			for ( int i = 0; i < m_relations.Count; ++i )
			{
				Relation	relation = m_relations[ i ];

				// Spans are ordered, so once a span starts after endPos, no later span can contain
				// the fragment.
				if ( endPos < relation.StartPos )
					break;

				if ( relation.StartPos <= startPos && endPos <= relation.EndPos )
				{
					//-------------------------------------------
					// не очень хороший костыль для реализации
					// надежного поведения при одновременном существовании
					// двух Relation с одинаковыми позициями второй из которых
					// пустой (StartPos == EndPos), появляющихся при редактировании
					// текста таким образом, чтобы реализуемое поведение соответствовало
					// пустому Relation
					if ( ( startPos == endPos ) && ( endPos == relation.EndPos ) && i < m_relations.Count - 1 )
					{
						Relation nextRelation = m_relations[i + 1];
						if ( ( nextRelation.StartPos == nextRelation.EndPos ) )
							return nextRelation.Key;
					}
					//-------------------------------------------

					return relation.Key;
				}
			}

			return -1;
		}
		
		/// <summary>
		/// Найти первого и последнего члена для заданного фрагмента текста.
		/// </summary>
		/// <param name="startPos">Начальная позиция фрагмента текста.</param>
		/// <param name="endPos">Конечная позиция фрагмента текста.</param>
		/// <param name="startIndex">Номер найденного первого члена (при возврате) .</param>
		/// <param name="endIndex">Номер найденного последнего члена (при возврате).</param>
		protected void findStartAndEndIndices( int startPos, int endPos, out int startIndex, out int endIndex )
		{
			// find start and end indices
			if ( startPos == endPos )
			{
				// A caret position (empty range) resolves to one span and prefers a trailing empty
				// span. A real range picks the span after a boundary at its start and the span
				// before a boundary at its end.
				findMiddleIndexOf( startPos, out startIndex );
				endIndex = startIndex;
			}
			else
			{
				findLastIndexOf( startPos, out startIndex );
				findFirstIndexOf( endPos, out endIndex );
			}
		}

		/// <summary>
		/// Найти первого член для заданной позиции в тексте.
		/// </summary>
		/// <param name="pos">Позиция в тексте.</param>
		/// <param name="index">Номер найенного члена (при возврате).</param>
		protected void findFirstIndexOf( int pos, out int index )
		{
			index = -1;
			for ( int i = 0; i < m_relations.Count; ++i )
			{
				Relation relation = m_relations[i];
				if ( relation.StartPos <= pos && pos <= relation.EndPos )
				{
					index = i;
					return;
				}
			}
		}

		/// <summary>
		/// Найти элемент в середине для заданной позиции в тексте.
		/// </summary>
		/// <param name="pos">Позиция в тексте.</param>
		/// <param name="index">Номер найенного члена (при возврате).</param>
		protected void findMiddleIndexOf( int pos, out int index )
		{
			index = -1;
			for ( int i = 0; i < m_relations.Count; ++i )
			{
				Relation	relation = m_relations[i];

				if ( relation.StartPos <= pos && pos <= relation.EndPos )
				{
					index = i;

					// At a shared boundary pos belongs to both neighbours. An empty following span
					// is chosen so that new text takes its key.
					if ( ( pos != relation.EndPos ) || ( i >= m_relations.Count - 1 ) )
						break;
					
					// next relation with zero length may appear as consequence of adding text
					Relation nextRelation = m_relations[ i + 1 ];
					if ( nextRelation.StartPos != nextRelation.EndPos )
						break;

					index = i + 1;
					return;
				}
			}
		}

		/// <summary>
		/// Найти практически последний член для заданной позиции в тексте. Элемент имеющий ключ библиографии считается пустым (для случаев, когда вводиться текст
		/// в конец библиографии, ограниченный символом конца строки). В остальных случаях последовательно идущие элементы с одинаковыми ключами
		///еще не считаются одним, так как библиография еще может начинаться в рамках этого элемента с нового абзаца.
		/// </summary>
		/// <param name="pos">Позиция в тексте.</param>
		/// <param name="index">Номер найенного члена (при возврате).</param>
		protected void findLastIndexOf( int pos, out int index )
		{
			index = -1;
			for ( int i = 0; i < m_relations.Count; ++i )
			{
				Relation	relation = m_relations[i];

				if ( relation.StartPos <= pos && pos <= relation.EndPos )
				{
					index = i;

					if ( ( pos != relation.EndPos ) || ( i >= m_relations.Count - 1 ) )
						break;
					
					// A start lying on a span's end moves to the next span, and past an empty one
					// as well, so the left span is not recoloured.
					index = i + 1;

					if ( i >= m_relations.Count - 2 )
						break;

					Relation nextRelation = m_relations[i + 1];
					if ( nextRelation.StartPos != nextRelation.EndPos )
						break;

					index = i + 2;
					return;
				}
			}
		}

		/// <summary>
		/// Разбить элементы для возможности установки нового ключа к заданному фрагменту текста.
		/// </summary>
		protected void splitElements( int startPos, int endPos, ref int startIndex, ref int endIndex )
		{
			// split the start
			Relation relation = m_relations[ startIndex ];
			// Splits the first span at startPos. Both indices shift by one because a span was
			// inserted before endIndex.
			if ( relation.StartPos != startPos )
			{
				Relation leftRelation = new Relation( relation.StartPos, startPos, relation.Key );
				Relation rightRelation = new Relation( startPos, relation.EndPos, relation.Key );

				m_relations[ startIndex ] = leftRelation;
				m_relations.Insert( startIndex + 1, rightRelation );

				startIndex = startIndex + 1;
				endIndex = endIndex + 1;
			}

			// split the end
			Relation endRelation = m_relations[ endIndex ];
			// Splits the last span at endPos. Splitting [0,10) for the range 3..7 yields [0,3)
			// [3,7) [7,10).
			if ( endRelation.EndPos != endPos )
			{
				Relation leftRelation = new Relation( endRelation.StartPos, endPos, endRelation.Key );
				Relation rightRelation = new Relation( endPos, endRelation.EndPos, endRelation.Key );
				m_relations[ endIndex ] = leftRelation;
				m_relations.Insert( endIndex + 1, rightRelation );
			}
		}

		/// <summary>
		/// Установить ключ элементам.
		/// </summary>
		/// <param name="startPos">Начальная позиция фрагмента текста.</param>
		/// <param name="endPos">Конечная позиция фрагмента текста.</param>
		/// <param name="startIndex">Номер найденного первого члена для фрагмента текста.</param>
		/// <param name="endIndex">Номер найденного последнего члена для фрагмента текста.</param>
		/// <param name="key">Ключ.</param>
		protected void setKeyToElements( int startPos, int endPos, int startIndex, int endIndex, int key )
		{
			Relation startRelation = m_relations[ startIndex ];
			// Only the two edge spans get the key here. The spans between them are removed
			// afterwards by removeSpareElements.
			m_relations[ startIndex ] = new Relation( startRelation.StartPos, startRelation.EndPos, key );

			Relation endRelation = m_relations[ endIndex ];
			m_relations[ endIndex ] = new Relation( endRelation.StartPos, endRelation.EndPos, key );
		}

		/// <summary>
		/// Удалить лишние элементы между двух заданных.
		/// </summary>
		/// <param name="startIndex">Номер начального элемента краевых ( первый и последний) элементов.</param>
		/// <param name="endIndex">Номер конечного элемента краевых ( первый и последний) элементов.</param>
		protected void removeSpareElements( ref int startIndex, ref int endIndex )
		{
			// Removes the spans strictly between the two edges. Each RemoveAt pulls later items
			// back, so i and endIndex step back together.
			for ( int i = startIndex + 1; i < endIndex; ++i )
			{
				m_relations.RemoveAt( i );
				--i; --endIndex;
			}

			// replace amount of adjacent elements by one element
			if ( endIndex - startIndex == 1 )
			{
				Relation startRelation = m_relations[ startIndex ];
				Relation endRelation = m_relations[ endIndex ];
				Relation adjacentRelation = new Relation( startRelation.StartPos, endRelation.EndPos, startRelation.Key );
				m_relations[ startIndex ] = adjacentRelation;
				m_relations.RemoveAt( endIndex );
			}
		}

		/// <summary>
		/// Удалить позиции для заданного элемента.
		/// </summary>
		/// <param name="index">Номер элемента для котогоро требуется удалить позиции.</param>
		protected void removePositions( int index )
		{
			Relation	relation = m_relations[ index ];
			int			delta = relation.EndPos - relation.StartPos;
			m_relations.RemoveAt( index );
			// Removing text shortens the document, so every later span moves left by the removed
			// length.
			shiftPositions( index, -delta );
		}

		/// <summary>
		/// Сместить позиции для элементов, начиная от заданного элемента.
		/// </summary>
		/// <param name="index">Номер первого сдвигаемого элемента.</param>
		/// <param name="delta">Величина на которую требуется сместить позиции для следующих элементов.</param>
		protected void shiftPositions( int index, int delta )
		{
			for ( int i = index; i < m_relations.Count; ++i )
			{
				Relation relation = m_relations[i];
				m_relations[i] = new Relation( relation.StartPos + delta, relation.EndPos + delta, relation.Key );
			}
		}

		/// <summary>
		/// Удалить дублирующиеся элементы и пустые элементы (без текста).
		/// </summary>
		protected void removeOddElements()
		{
			// remove duplicated elements
			for ( int i = 1; i < m_relations.Count; ++i )
			{
				Relation prevRelation = m_relations[ i - 1 ];
				Relation	relation = m_relations[ i ];
				
				// Merges a span into its predecessor when they share a key, or when it is empty.
				// Index 0 is never checked, so an empty first span stays.
				bool	duplicatedElement = ( prevRelation.Key == relation.Key );
				bool	emptyElement = ( relation.StartPos == relation.EndPos );

				if ( duplicatedElement || emptyElement )
				{
					Relation joinedRelation = new Relation( prevRelation.StartPos, relation.EndPos, prevRelation.Key );
					m_relations[ i - 1 ] = joinedRelation;
					m_relations.RemoveAt( i );
					--i;
				}
			}
		}
	}
}
