/*
 * Lets callers set the language and switch flow processors by id.
 */
using evdelix.J2MECollections;
using evdelix.OpenSource;
using evdelix.velrono;
using evdelix.velrono.VelronoXML;

public interface ApplicationControl
{
		int Language { set; }
		
		void switchFlowProcessor(int flowProcessorId);
}
